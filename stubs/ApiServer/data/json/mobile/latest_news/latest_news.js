{
  "Rss": {
    "Item": [
      {
        "Title": "Early Voting Rules Change in Three States",
        "PubDate": "Mon, 20 May 2024 10:05:00 -04:00",
        "Author": "Anna Ruiz",
        "Description": "Early Voting Rules Change in Three States: a short summary of the story.",
        "Link": "https://www.pridelix.example/articles/2024/05/20/early_voting_rules_change.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/early_voting_rules_change.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/early_voting_rules_change.html",
        "Guid": "latest-2001",
        "Category": "Politics",
        "Template": 1,
        "Location": 1,
        "Type": "TXT",
        "category_link": "https://www.pridelix.example/politics/"
      },
      {
        "Title": "Debate Schedule Announced",
        "PubDate": "Mon, 20 May 2024 09:50:00 -04:00",
        "Author": "Mark Ellis",
        "Description": "Debate Schedule Announced: a short summary of the story.",
        "Link": "https://www.pridelix.example/articles/2024/05/20/debate_schedule_announced.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/debate_schedule_announced.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/debate_schedule_announced.html",
        "Guid": "latest-2002",
        "Category": "Politics",
        "Template": 1,
        "Location": 2,
        "Type": "TXT",
        "category_link": "https://www.pridelix.example/politics/"
      },
      {
        "Title": "Video: Campaign Trail Recap",
        "PubDate": "Mon, 20 May 2024 09:20:00 -04:00",
        "Author": "Jo Park",
        "Description": "Video: Campaign Trail Recap: a short summary of the story.",
        "Link": "https://www.pridelix.example/articles/2024/05/20/video_campaign_trail_recap.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/20/video_campaign_trail_recap.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/20/video_campaign_trail_recap.html",
        "Guid": "latest-2003",
        "Category": "Video",
        "Template": 1,
        "Location": 3,
        "Type": "VIDEO",
        "category_link": "https://www.pridelix.example/video/"
      },
      {
        "Title": "Trade Bill Heads to the Floor",
        "PubDate": "Sun, 19 May 2024 17:45:00 -04:00",
        "Author": "Sam Cole",
        "Description": "Trade Bill Heads to the Floor: a short summary of the story.",
        "Link": "https://www.pridelix.example/articles/2024/05/19/trade_bill_heads_to_floor.html",
        "OriginalLink": "https://www.pridelix.example/articles/2024/05/19/trade_bill_heads_to_floor.html",
        "MobileLink": "https://www.pridelix.example/mobile/articles/2024/05/19/trade_bill_heads_to_floor.html",
        "Guid": "latest-2004",
        "Category": "Economy",
        "Template": 1,
        "Location": 4,
        "Type": "TXT",
        "category_link": "https://www.pridelix.example/economy/"
      }
    ]
  }
}
