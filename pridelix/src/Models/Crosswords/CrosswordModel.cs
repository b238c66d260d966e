using System.Collections.Generic;
using pridelix.DTOs.Crosswords;

namespace pridelix.Models.Crosswords
{
    /// <summary>
    /// A plain holder without change notification. Replacing a list or the Index does not update
    /// bound views by itself.
    /// </summary>
    public class CrosswordModel
    {
        List<List<string>> letterGrid;
        List<List<string>> numberGrid;
        List<HintModel> hints;
        InfoCrosswordDto info;

        public List<List<string>> LetterGrid { get => letterGrid; set => letterGrid = value; }
        public List<List<string>> NumberGrid { get => numberGrid; set => numberGrid = value; }
        public List<HintModel> Hints { get => hints; set => hints = value; }
        public InfoCrosswordDto Info { get => info; set => info = value; }

        // The crossword's entry in the index (set when it is opened).
        public CrosswordIndexModel Index { get; set; }

        // The words of the puzzle, built from the hints and the letter grid.
        public List<CrossWordList> WordList { get; set; }
    }
}
