/*
 * Holds a poll module's metadata as text fields; most bind by their property name, and two bind by
 * explicit snake_case keys.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class ModuleInfoDTO
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string LastBuildDate { get; set; }
        public string Copyright { get; set; }
        /// <summary>
        /// Explicit names are needed because show_moe and show_sample_size differ from the
        /// PascalCase property names.
        /// </summary>
        [JsonPropertyName("show_moe")]
        public string ShowMoe { get; set; }
        [JsonPropertyName("show_sample_size")]
        public string ShowSampleSize { get; set; }
    }
}
