/*
 * One dropdown entry: id, title, url and order, all strings.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Polls
{
    public class PollDropdownDto
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// The order is text, so sorting it directly puts "10" before "2".
        /// </summary>
        [JsonPropertyName("list_order")]
        public string ListOrder { get; set; }
    }
}
