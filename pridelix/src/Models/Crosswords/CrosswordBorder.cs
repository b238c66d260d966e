using pridelix.Utils.Enums;

namespace pridelix.Models.Crosswords
{
    // The border of a grid cell: a shadow width and four rounded corners.
    public class CrosswordBorder
    {
        /// <summary>
        /// Each corner's size goes with the mode property of the same corner name.
        /// </summary>
        public int Shadow { get; set; }
        public int RightBottomCorner { get; set; }
        public int LeftTopCorner { get; set; }
        public int RightTopCorner { get; set; }
        public int LeftBottomCorner { get; set; }
        public CornerType RightBottomCornerMode { get; set; }
        public CornerType LeftTopCornerMode { get; set; }
        public CornerType RightTopCornerMode { get; set; }
        public CornerType LeftBottomCornerMode { get; set; }
    }
}
