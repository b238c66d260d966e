/*
 * Holds an item with an id, a display name and body text, each bound to a snake_case JSON key.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class PollUnderTitleDto
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("display_name")]
        public string DisplayName { get; set; }

        [JsonPropertyName("body")]
        public string Body { get; set; }
    }
}
