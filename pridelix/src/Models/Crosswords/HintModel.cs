/*
 * Holds one clue for a crossword: its text, word name, number, start coordinates and orientation,
 * plus metadata about its source and timestamps. Most of the metadata is setter-only; Name,
 * Orientation, Number, Hint, Xcoor and Ycoor can be read back. The raw orientation string is
 * turned into a WordOrientation by looking only at its first character.
 */
using pridelix.Utils.Enums;

namespace pridelix.Models.Crosswords
{
    public class HintModel
    {
        int id;
        int puzzleId;
        string name;
        string crosswordName;
        string orientation;
        string sourceSite;
        string sourceType;
        string sourceRetrieved;
        int number;
        int localNumber;
        string hint;
        string hintSource;
        int xcoor;
        int ycoor;
        string created;
        object updated;
        object published;
        public int Id {set => id = value; }
        public int PuzzleId {set => puzzleId = value; }
        public string Name { get => name; set => name = value; }
        public string CrosswordName {set => crosswordName = value; }
        public string Orientation { get => orientation; set => orientation = value; }
        public string SourceSite {set => sourceSite = value; }
        public string SourceType {set => sourceType = value; }
        public string SourceRetrieved {set => sourceRetrieved = value; }
        public int Number { get => number; set => number = value; }
        public int LocalNumber {set => localNumber = value; }
        public string Hint { get => hint; set => hint = value; }
        public string HintSource {set => hintSource = value; }
        public int Xcoor { get => xcoor; set => xcoor = value; }
        public int Ycoor { get => ycoor; set => ycoor = value; }
        public string Created {set => created = value; }
        public object Updated {set => updated = value; }
        public object Published {set => published = value; }
        /// <summary>
        /// Throws when orientation is null or empty.
        /// </summary>
        public string OrientationFirstLetter => orientation.Substring(0, 1);
        /// <summary>
        /// The match on that character is case-sensitive. For example, "Right" gives Right, while
        /// "left" or any other unmatched first letter falls back to Down.
        /// </summary>
        public WordOrientation WordOrientation => OrientationFirstLetter == "U" ? WordOrientation.Up :
            OrientationFirstLetter == "R" ? WordOrientation.Right :
                OrientationFirstLetter == "D" ? WordOrientation.Down :
                    OrientationFirstLetter == "L" ? WordOrientation.Left : WordOrientation.Down;

        // Highlighted in the hints list after a check.
        public bool ShowHintHighliter { get; set; }
        public bool IsUsed { get; set; }
        public CrosswordStatus Status { get; set; }
    }
}
