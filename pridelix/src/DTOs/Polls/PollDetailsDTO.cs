/*
 * Maps one poll's JSON record onto properties, each tied to its snake_case key by JsonPropertyName
 * so the C# names can differ from the JSON names. Apart from Candidates, a list of CandidateDTO,
 * and Spread, a SpreadDTO, every value is kept as a string, so dates, sizes, margins and flags
 * arrive unparsed and callers convert them. Keys absent from the JSON leave their property null.
 * Candidates and Spread use the same types that FinalData holds.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class PollDetailsDTO
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
        [JsonPropertyName("type")]
        public string Type { get; set; }
        [JsonPropertyName("pollster_name")]
        public string PollsterName { get; set; }
        [JsonPropertyName("daldefen_avg_date")]
        public string DaldefenAvgDate { get; set; }
        [JsonPropertyName("daldefen_avg_change")]
        public string DaldefenAvgChange { get; set; }
        [JsonPropertyName("date")]
        public string Date { get; set; }
        /// <summary>
        /// Null when the key is absent, but an empty JSON array gives an empty list rather than
        /// null.
        /// </summary>
        [JsonPropertyName("candidates")]
        public List<CandidateDTO> Candidates { get; set; }
        [JsonPropertyName("spread")]
        public SpreadDTO Spread { get; set; }
        /// <summary>
        /// The data_-prefixed keys from here down to data_show are each bound one-to-one by name,
        /// with no conversion or validation.
        /// </summary>
        [JsonPropertyName("data_update_date")]
        public string DataUpdateDate { get; set; }
        [JsonPropertyName("data_url")]
        public string DataUrl { get; set; }
        [JsonPropertyName("data_start_date")]
        public string DataStartDate { get; set; }
        [JsonPropertyName("data_alt_date")]
        public string DataAltDate { get; set; }
        [JsonPropertyName("data_order")]
        public string DataOrder { get; set; }
        [JsonPropertyName("data_in_rcpavg")]
        public string DataInRcpavg { get; set; }
        [JsonPropertyName("data_end_date")]
        public string DataEndDate { get; set; }
        [JsonPropertyName("data_confidence_interval")]
        public string DataConfidenceInterval { get; set; }
        [JsonPropertyName("data_superscript")]
        public string DataSuperscript { get; set; }
        [JsonPropertyName("data_superscript_data")]
        public string DataSuperscriptData { get; set; }
        [JsonPropertyName("data_pollster_title")]
        public string DataPollsterTitle { get; set; }
        /// <summary>
        /// Sample size and its suffix arrive as separate strings, and this class does not combine
        /// them.
        /// </summary>
        [JsonPropertyName("data_sample_size")]
        public string DataSampleSize { get; set; }
        [JsonPropertyName("data_sample_size_suffix")]
        public string DataSampleSizeSuffix { get; set; }
        [JsonPropertyName("data_margin_error")]
        public string DataMarginError { get; set; }
        [JsonPropertyName("data_undecided")]
        public string DataUndecided { get; set; }
        [JsonPropertyName("data_weight")]
        public string DataWeight { get; set; }
        [JsonPropertyName("data_show")]
        public string DataShow { get; set; }
        /// <summary>
        /// Kept as text like the other fields, and nothing in this class interprets its value.
        /// </summary>
        [JsonPropertyName("partisan_poll")]
        public string PartisanPoll { get; set; }
        [JsonPropertyName("pollster_id")]
        public string PollsterId { get; set; }
        [JsonPropertyName("pollster_type")]
        public string PollsterType { get; set; }
        [JsonPropertyName("pollster_short_name")]
        public string PollsterShortName { get; set; }
        [JsonPropertyName("pollster_url")]
        public string PollsterUrl { get; set; }
    }
}
