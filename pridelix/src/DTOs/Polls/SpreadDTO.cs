/*
 * Holds one spread entry: name, affiliation, value, color, rank and display text.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class SpreadDTO
    {
        public string Name { get; set; }
        public string Affiliation { get; set; }
        public string Value { get; set; }
        public string Color { get; set; }
        public string Rank { get; set; }
        public string Display { get; set; }

        /// <summary>
        /// Also a string, so value_num must be parsed before any numeric use.
        /// </summary>
        [JsonPropertyName("value_num")]
        public string ValueNum { get; set; }
    }
}
