{
  "Election": {
    "Name": "2024 Elections",
    "Poll": [
      {
        "date": "May 20",
        "pollster": "Emerson",
        "race": "Arizona Senate - Hale vs. Moreno",
        "chart": "/epolls/2024/chart/7383.png",
        "post_type": "poll",
        "link": "/epolls/2024/senate/az/arizona_senate_hale_vs_moreno-7383.html",
        "feed": "latest_polls",
        "year": "2024",
        "type": "21",
        "state": "Arizona",
        "poll_id": "7383",
        "spread": "Moreno +3.0",
        "spread_aff": "D",
        "data_url": "/json/mobile/race/7383/race_data.json",
        "candidate": [
          {
            "Name": "Moreno",
            "Affiliation": "D",
            "Value": "47.5",
            "Status": ""
          },
          {
            "Name": "Hale",
            "Affiliation": "R",
            "Value": "44.5",
            "Status": ""
          }
        ]
      },
      {
        "date": "May 16",
        "pollster": "Marist",
        "race": "Arizona Senate - Hale vs. Moreno",
        "chart": "/epolls/2024/chart/7383.png",
        "post_type": "poll",
        "link": "/epolls/2024/senate/az/arizona_senate_hale_vs_moreno-7383.html",
        "feed": "latest_polls",
        "year": "2024",
        "type": "21",
        "state": "Arizona",
        "poll_id": "7383",
        "spread": "Moreno +1.0",
        "spread_aff": "D",
        "data_url": "/json/mobile/race/7383/race_data.json",
        "candidate": [
          {
            "Name": "Moreno",
            "Affiliation": "D",
            "Value": "46.5",
            "Status": ""
          },
          {
            "Name": "Hale",
            "Affiliation": "R",
            "Value": "45.5",
            "Status": ""
          }
        ]
      },
      {
        "date": "May 20",
        "pollster": "Emerson",
        "race": "Ohio Governor - Brandt vs. Castillo",
        "chart": "/epolls/2024/chart/7386.png",
        "post_type": "poll",
        "link": "/epolls/2024/governor/oh/ohio_governor_brandt_vs_castillo-7386.html",
        "feed": "latest_polls",
        "year": "2024",
        "type": "22",
        "state": "Ohio",
        "poll_id": "7386",
        "spread": "Brandt +6.0",
        "spread_aff": "R",
        "data_url": "/json/mobile/race/7386/race_data.json",
        "candidate": [
          {
            "Name": "Brandt",
            "Affiliation": "R",
            "Value": "49.0",
            "Status": ""
          },
          {
            "Name": "Castillo",
            "Affiliation": "D",
            "Value": "43.0",
            "Status": ""
          }
        ]
      },
      {
        "date": "May 16",
        "pollster": "Marist",
        "race": "Ohio Governor - Brandt vs. Castillo",
        "chart": "/epolls/2024/chart/7386.png",
        "post_type": "poll",
        "link": "/epolls/2024/governor/oh/ohio_governor_brandt_vs_castillo-7386.html",
        "feed": "latest_polls",
        "year": "2024",
        "type": "22",
        "state": "Ohio",
        "poll_id": "7386",
        "spread": "Brandt +4.0",
        "spread_aff": "R",
        "data_url": "/json/mobile/race/7386/race_data.json",
        "candidate": [
          {
            "Name": "Brandt",
            "Affiliation": "R",
            "Value": "48.0",
            "Status": ""
          },
          {
            "Name": "Castillo",
            "Affiliation": "D",
            "Value": "44.0",
            "Status": ""
          }
        ]
      }
    ]
  }
}
