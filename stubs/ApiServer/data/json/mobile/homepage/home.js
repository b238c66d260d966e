{
  "Rss": {
    "Item": [
      {
        "Title": "Senate Map Tightens in the West",
        "PubDate": "Mon, 20 May 2024 09:15:00 -04:00",
        "Author": "Anna Ruiz",
        "Template": 1,
        "Description": "Senate Map Tightens in the West: a short summary of the story.",
        "Subscription": 0,
        "Link": "https://www.pridelix.example/articles/2024/05/20/senate_map_tightens_in_the_west.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/senate_map_tightens_in_the_west.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/senate_map_tightens_in_the_west.html",
        "Comments": "https://www.pridelix.example/articles/2024/05/20/senate_map_tightens_in_the_west.html#comments",
        "Guid": "home-1001",
        "Category": "Politics",
        "Location": 1,
        "Media": {
          "Content": {
            "Url": "https://www.pridelix.example/images/senate_map_tightens_in_the_west.jpg",
            "Type": "image/jpeg",
            "Height": 450,
            "Width": 800
          },
          "Thumbnail": {
            "Url": "https://www.pridelix.example/images/senate_map_tightens_in_the_west_thumb.jpg",
            "Height": 90,
            "Width": 160
          },
          "Title": "Senate Map Tightens in the West"
        }
      },
      {
        "Title": "Governors' Race Fundraising Totals Released",
        "PubDate": "Mon, 20 May 2024 08:40:00 -04:00",
        "Author": "Mark Ellis",
        "Template": 1,
        "Description": "Governors' Race Fundraising Totals Released: a short summary of the story.",
        "Subscription": 1,
        "Link": "https://www.pridelix.example/articles/2024/05/20/governors_race_fundraising_totals.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/governors_race_fundraising_totals.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/governors_race_fundraising_totals.html",
        "Comments": "https://www.pridelix.example/articles/2024/05/20/governors_race_fundraising_totals.html#comments",
        "Guid": "home-1002",
        "Category": "Politics",
        "Location": 2,
        "Media": {
          "Content": {
            "Url": "https://www.pridelix.example/images/governors_race_fundraising_totals.jpg",
            "Type": "image/jpeg",
            "Height": 450,
            "Width": 800
          },
          "Thumbnail": {
            "Url": "https://www.pridelix.example/images/governors_race_fundraising_totals_thumb.jpg",
            "Height": 90,
            "Width": 160
          },
          "Title": "Governors' Race Fundraising Totals Released"
        }
      },
      {
        "Title": "What the Latest Polls Say About Turnout",
        "PubDate": "Sun, 19 May 2024 18:05:00 -04:00",
        "Author": "Jo Park",
        "Template": 2,
        "Description": "What the Latest Polls Say About Turnout: a short summary of the story.",
        "Subscription": 0,
        "Link": "https://www.pridelix.example/articles/2024/05/19/what_the_latest_polls_say.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/19/what_the_latest_polls_say.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/19/what_the_latest_polls_say.html",
        "Comments": "https://www.pridelix.example/articles/2024/05/19/what_the_latest_polls_say.html#comments",
        "Guid": "home-1003",
        "Category": "Opinion",
        "Location": 1,
        "Media": {
          "Content": {
            "Url": "https://www.pridelix.example/images/what_the_latest_polls_say.jpg",
            "Type": "image/jpeg",
            "Height": 450,
            "Width": 800
          },
          "Thumbnail": {
            "Url": "https://www.pridelix.example/images/what_the_latest_polls_say_thumb.jpg",
            "Height": 90,
            "Width": 160
          },
          "Title": "What the Latest Polls Say About Turnout"
        }
      },
      {
        "Title": "Budget Talks Resume on Capitol Hill",
        "PubDate": "Sun, 19 May 2024 12:30:00 -04:00",
        "Author": "Sam Cole",
        "Template": 2,
        "Description": "Budget Talks Resume on Capitol Hill: a short summary of the story.",
        "Subscription": 0,
        "Link": "https://www.pridelix.example/articles/2024/05/19/budget_talks_resume.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/19/budget_talks_resume.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/19/budget_talks_resume.html",
        "Comments": "https://www.pridelix.example/articles/2024/05/19/budget_talks_resume.html#comments",
        "Guid": "home-1004",
        "Category": "Opinion",
        "Location": 2,
        "Media": {
          "Content": {
            "Url": "https://www.pridelix.example/images/budget_talks_resume.jpg",
            "Type": "image/jpeg",
            "Height": 450,
            "Width": 800
          },
          "Thumbnail": {
            "Url": "https://www.pridelix.example/images/budget_talks_resume_thumb.jpg",
            "Height": 90,
            "Width": 160
          },
          "Title": "Budget Talks Resume on Capitol Hill"
        }
      }
    ]
  }
}
