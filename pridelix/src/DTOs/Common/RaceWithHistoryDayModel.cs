/*
 * Pairs a title with race ids. The Response class reads the JSON keys title and race_ids, while
 * the Model class carries no mapping attributes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Common
{
    public class RaceWithHistoryDayModel
    {
        public string Title { get; set; }

        public List<int> RaceIds { get; set; }
    }

    public class RaceWithHistoryDayResponse
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        /// <summary>
        /// Deserialising fails if any element is not an integer.
        /// </summary>
        [JsonPropertyName("race_ids")]
        public List<int> RaceIds { get; set; }
    }
}
