/*
 * Holds one candidate's poll entry, mapping snake_case candidate_* JSON keys onto properties
 * through JsonPropertyName, while Name, Affiliation, Value and Status bind by their own property
 * names.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class CandidateDTO
    {
        public string Name { get; set; }

        public string Affiliation { get; set; }

        /// <summary>
        /// Typed as object, so System.Text.Json stores a non-null JSON value here as a JsonElement,
        /// whatever its kind, and callers must inspect that element rather than cast it.
        /// </summary>
        public object Value { get; set; }

        public string Status { get; set; }

        [JsonPropertyName("candidate_last_name")]
        public string CandidateLastName { get; set; }

        [JsonPropertyName("candidate_first_name")]
        public string CandidateFirstName { get; set; }

        [JsonPropertyName("candidate_middle_name")]
        public string CandidateMiddleName { get; set; }

        [JsonPropertyName("candidate_abbr_name")]
        public string CandidateAbbrName { get; set; }

        [JsonPropertyName("candidate_affiliation")]
        public string CandidateAffiliation { get; set; }

        [JsonPropertyName("candidate_incumbent")]
        public string CandidateIncumbent { get; set; }

        /// <summary>
        /// Like most candidate_* values, this is declared as a string, so with default options a
        /// JSON number or boolean under this key makes deserialization throw.
        /// </summary>
        [JsonPropertyName("candidate_order")]
        public string CandidateOrder { get; set; }

        [JsonPropertyName("candidate_color")]
        public string CandidateColor { get; set; }

        [JsonPropertyName("candidate_data_value")]
        public string CandidateDataValue { get; set; }

        /// <summary>
        /// As with Value, a JSON null leaves this null and any other value arrives as a
        /// JsonElement.
        /// </summary>
        [JsonPropertyName("candidate_image")]
        public object CandidateImage { get; set; }

        [JsonPropertyName("candidate_image_show")]
        public string CandidateImageShow { get; set; }

        [JsonPropertyName("candidate_status")]
        public string CandidateStatus { get; set; }

        [JsonPropertyName("candidate_npid")]
        public string CandidateNpid { get; set; }

        [JsonPropertyName("candidate_id")]
        public string CandidateId { get; set; }

        [JsonPropertyName("candidate_hide_on_tablet")]
        public string CandidateHideOnTablet { get; set; }
    }
}
