/*
 * Holds one poll row from snake_case JSON: date, pollster, race, chart and link data, spread
 * figures and a list of candidates. Every scalar, including year, poll_id and spread, is a string,
 * so numeric use needs parsing first; sorting years or ids as text puts "10" before "9".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class PollDTO
    {
        [JsonPropertyName("date")]
        public string Date { get; set; }

        [JsonPropertyName("pollster")]
        public string Pollster { get; set; }

        [JsonPropertyName("race")]
        public string Race { get; set; }

        [JsonPropertyName("chart")]
        public string Chart { get; set; }

        [JsonPropertyName("post_type")]
        public string PostType { get; set; }

        [JsonPropertyName("link")]
        public string Link { get; set; }

        [JsonPropertyName("feed")]
        public string Feed { get; set; }

        [JsonPropertyName("year")]
        public string Year { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("poll_id")]
        public string PollId { get; set; }

        [JsonPropertyName("spread")]
        public string Spread { get; set; }

        [JsonPropertyName("spread_aff")]
        public string SpreadAff { get; set; }

        [JsonPropertyName("data_url")]
        public string DataUrl { get; set; }

        /// <summary>
        /// A JSON array of candidate objects; left null when the key is absent from the input.
        /// </summary>
        [JsonPropertyName("candidate")]
        public List<CandidateDTO> Candidate { get; set; }
    }
}
