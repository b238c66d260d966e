using System.Collections.Generic;
using pridelix.DTOs.Crosswords;

namespace pridelix.Models.Crosswords
{
    public class CrosswordModel
    {
        List<List<string>> letterGrid;
        List<List<string>> numberGrid;
        List<HintModel> hints;
        InfoCrosswordDto info;

        public List<List<string>> LetterGrid { set => letterGrid = value; }
        public List<List<string>> NumberGrid { set => numberGrid = value; }
        public List<HintModel> Hints { set => hints = value; }
        public InfoCrosswordDto Info { set => info = value; }
    }
}
