[
  {
    "last_24_hours": {
      "Item": [
        {
          "Title": "Senate Map Tightens in the West",
          "PubDate": "Mon, 20 May 2024 09:15:00 -04:00",
          "Author": "Anna Ruiz",
          "Description": "Senate Map Tightens in the West: a short summary of the story.",
          "Link": "https://www.pridelix.example/articles/2024/05/20/senate_map_tightens_in_the_west.html",
          "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/senate_map_tightens_in_the_west.html",
          "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/senate_map_tightens_in_the_west.html",
          "Guid": "popular-senate_map_tightens_in_the_west",
          "Category": "Politics",
          "CategoryLink": "https://www.pridelix.example/politics/",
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
          "Title": "Early Voting Rules Change in Three States",
          "PubDate": "Mon, 20 May 2024 10:05:00 -04:00",
          "Author": "Anna Ruiz",
          "Description": "Early Voting Rules Change in Three States: a short summary of the story.",
          "Link": "https://www.pridelix.example/articles/2024/05/20/early_voting_rules_change.html",
          "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/early_voting_rules_change.html",
          "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/early_voting_rules_change.html",
          "Guid": "popular-early_voting_rules_change",
          "Category": "Politics",
          "CategoryLink": "https://www.pridelix.example/politics/",
          "Media": {
            "Content": {
              "Url": "https://www.pridelix.example/images/early_voting_rules_change.jpg",
              "Type": "image/jpeg",
              "Height": 450,
              "Width": 800
            },
            "Thumbnail": {
              "Url": "https://www.pridelix.example/images/early_voting_rules_change_thumb.jpg",
              "Height": 90,
              "Width": 160
            },
            "Title": "Early Voting Rules Change in Three States"
          }
        }
      ]
    },
    "last_7_days": {
      "Item": [
        {
          "Title": "The Swing Voters Speak",
          "PubDate": "Thu, 16 May 2024 11:00:00 -04:00",
          "Author": "Chris Webb",
          "Description": "The Swing Voters Speak: a short summary of the story.",
          "Link": "https://www.pridelix.example/articles/2024/05/16/the_swing_voters_speak.html",
          "OriginalLink": "https://www.pridelix.example/articles/2024/05/16/the_swing_voters_speak.html",
          "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/16/the_swing_voters_speak.html",
          "Guid": "popular-the_swing_voters_speak",
          "Category": "Opinion",
          "CategoryLink": "https://www.pridelix.example/opinion/",
          "Media": {
            "Content": {
              "Url": "https://www.pridelix.example/images/the_swing_voters_speak.jpg",
              "Type": "image/jpeg",
              "Height": 450,
              "Width": 800
            },
            "Thumbnail": {
              "Url": "https://www.pridelix.example/images/the_swing_voters_speak_thumb.jpg",
              "Height": 90,
              "Width": 160
            },
            "Title": "The Swing Voters Speak"
          }
        },
        {
          "Title": "Inflation and the Ballot",
          "PubDate": "Wed, 15 May 2024 07:30:00 -04:00",
          "Author": "Dana Fox",
          "Description": "Inflation and the Ballot: a short summary of the story.",
          "Link": "https://www.pridelix.example/articles/2024/05/15/inflation_and_the_ballot.html",
          "OriginalLink": "https://www.pridelix.example/articles/2024/05/15/inflation_and_the_ballot.html",
          "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/15/inflation_and_the_ballot.html",
          "Guid": "popular-inflation_and_the_ballot",
          "Category": "Economy",
          "CategoryLink": "https://www.pridelix.example/economy/",
          "Media": {
            "Content": {
              "Url": "https://www.pridelix.example/images/inflation_and_the_ballot.jpg",
              "Type": "image/jpeg",
              "Height": 450,
              "Width": 800
            },
            "Thumbnail": {
              "Url": "https://www.pridelix.example/images/inflation_and_the_ballot_thumb.jpg",
              "Height": 90,
              "Width": 160
            },
            "Title": "Inflation and the Ballot"
          }
        }
      ]
    }
  }
]
