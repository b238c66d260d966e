namespace pridelix.Utils.Enums
{
    // Direction of a crossword word; the hints name Up/Right/Down/Left, the play engine Horizontal/Vertical.
    public enum WordOrientation
    {
        /// <summary>
        /// None is the default value, so an unset orientation reads as None.
        /// </summary>
        None,
        Horizontal,
        Vertical,
        Up,
        Right,
        Down,
        Left
    }

    // Progress of a crossword (landing badge) or of one word (after a check).
    public enum CrosswordStatus
    {
        /// <summary>
        /// NotStarted is the default value, so an unset status reads as not started.
        /// </summary>
        NotStarted,
        InProgress,
        Solved,
        Wrong
    }

    // A letter cell compared with its answer.
    public enum FontCorrectType
    {
        Empty,
        Correct,
        Incorrect
    }

    public enum CornerType
    {
        Default,
        ChangeForShadow
    }
}
