/*
 * Holds a poll result's candidate list and spread; JSON keys absent from input leave these null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class FinalData
    {
        [JsonPropertyName("candidates")]
        public List<CandidateDTO> Candidates { get; set; }
        [JsonPropertyName("spread")]
        public SpreadDTO Spread { get; set; }
    }
}
