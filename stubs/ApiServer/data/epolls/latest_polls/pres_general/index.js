{
  "Election": {
    "Name": "2024 President: General Election",
    "Poll": [
      {
        "date": "May 19",
        "pollster": "Quinnipiac",
        "race": "General Election: Carter vs. Lane",
        "chart": "/epolls/2024/chart/7001.png",
        "post_type": "poll",
        "link": "/epolls/2024/president/us/general_election_carter_vs_lane-7001.html",
        "feed": "pres_general",
        "year": "2024",
        "type": "20",
        "state": "US",
        "poll_id": "7001",
        "spread": "Carter +2.0",
        "spread_aff": "D",
        "data_url": "/json/mobile/race/7001/race_data.json",
        "candidate": [
          {
            "Name": "Carter",
            "Affiliation": "D",
            "Value": "46.0",
            "Status": ""
          },
          {
            "Name": "Lane",
            "Affiliation": "R",
            "Value": "44.0",
            "Status": ""
          }
        ]
      }
    ]
  }
}
