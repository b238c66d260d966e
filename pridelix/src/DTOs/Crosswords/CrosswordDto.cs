/*
 * Carries a crossword as rows of letter cells and rows of number cells, plus hints and puzzle
 * info, each bound to a snake_case JSON key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.DTOs.Crosswords
{
    public class CrosswordDto
    {
        [JsonPropertyName("letter_grid")]
        public List<List<string>> LetterGrid { get; set; }

        /// <summary>
        /// Cells are typed object, so any JSON value fits; System.Text.Json yields such values as
        /// JsonElement.
        /// </summary>
        [JsonPropertyName("number_grid")]
        public List<List<object>> NumberGrid { get; set; }

        [JsonPropertyName("hints")]
        public List<HintDto> Hints { get; set; }

        [JsonPropertyName("info")]
        public InfoCrosswordDto Info { get; set; }
    }
}
