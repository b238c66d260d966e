/*
 * The full settings of one crossword: grid width and height, limits on characters, pool and words,
 * a start and end date kept as text, and status and flag fields held as raw integers.
 */
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Crosswords
{
    public class InfoCrosswordDto
    {

        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("date_public")]
        public string DatePublic { get; set; }

        [JsonPropertyName("status")]
        public int Status { get; set; }

        [JsonPropertyName("created")]
        public string Created { get; set; }

        [JsonPropertyName("updated")]
        public string Updated { get; set; }

        [JsonPropertyName("width")]
        public int Width { get; set; }

        [JsonPropertyName("height")]
        public int Height { get; set; }

        [JsonPropertyName("max_char")]
        public int MaxChar { get; set; }

        [JsonPropertyName("max_pool")]
        public int MaxPool { get; set; }

        [JsonPropertyName("max_words")]
        public int MaxWords { get; set; }

        [JsonPropertyName("date_start")]
        public string DateStart { get; set; }

        [JsonPropertyName("date_end")]
        public string DateEnd { get; set; }

        /// <summary>
        /// This is an integer, not a bool, so a JSON true or false here fails to deserialize.
        /// </summary>
        [JsonPropertyName("drop_similar")]
        public int DropSimilar { get; set; }
    }
}
