/*
 * Holds one quick-links block with its id, year id, title, content and order, all strings bound to
 * snake_case JSON keys.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class QuickLinksDto
    {
        [JsonPropertyName("quick_links_id")]
        public string QuickLinksId { get; set; }

        [JsonPropertyName("year_id")]
        public string YearId { get; set; }

        [JsonPropertyName("quick_links_title")]
        public string QuickLinksTitle { get; set; }

        [JsonPropertyName("quick_links_content")]
        public string QuickLinksContent { get; set; }

        /// <summary>
        /// The order is a string, so compare it numerically only after parsing it.
        /// </summary>
        [JsonPropertyName("quick_links_order")]
        public string QuickLinksOrder { get; set; }
    }
}
