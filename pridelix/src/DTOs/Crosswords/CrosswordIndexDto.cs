/*
 * One crossword's row in a listing, mapping its id, name, public date text and word count from
 * snake_case JSON keys.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Crosswords
{
    // Data model for a crossword
    public class CrosswordIndexDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("date_public")]
        public string DatePublic { get; set; }

        [JsonPropertyName("word_count")]
        public int WordCount { get; set; }
    }
}
