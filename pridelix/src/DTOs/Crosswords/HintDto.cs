/*
 * One crossword clue as read from JSON. It links to its puzzle through puzzle_id and places the
 * clue by number, orientation and x/y grid coordinates. It also records the site, type and
 * retrieval of its source. Creation time stays as text.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Crosswords
{
    public class HintDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("puzzle_id")]
        public int PuzzleId { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("crossword_name")]
        public string CrosswordName { get; set; }
        [JsonPropertyName("orientation")]
        public string Orientation { get; set; }
        [JsonPropertyName("source_site")]
        public string SourceSite { get; set; }
        [JsonPropertyName("source_type")]
        public string SourceType { get; set; }
        [JsonPropertyName("source_retrieved")]
        public string SourceRetrieved { get; set; }
        [JsonPropertyName("number")]
        public int Number { get; set; }
        [JsonPropertyName("hint")]
        public string Hint { get; set; }
        [JsonPropertyName("hint_source")]
        public string HintSource { get; set; }
        [JsonPropertyName("xcoor")]
        public int Xcoor { get; set; }
        [JsonPropertyName("ycoor")]
        public int Ycoor { get; set; }
        [JsonPropertyName("created")]
        public string Created { get; set; }
        /// <summary>
        /// Updated and Published are object, so null or any other JSON value is accepted and
        /// arrives as a JsonElement.
        /// </summary>
        [JsonPropertyName("updated")]
        public object Updated { get; set; }
        [JsonPropertyName("published")]
        public object Published { get; set; }
    }
}
