namespace pridelix.ViewModels.Common.Enums
{
    // What a grid field shows.
    public enum FieldFontAttributeType
    {
        /// <summary>
        /// Letter is the first member, so it is the default value (0).
        /// </summary>
        Letter,
        Hint,
        HorizontalWord,
        VerticalWord
    }

    // Arrow-word separators (a standard crossword has none).
    public enum Separator
    {
        None,
        Tick,
        Left
    }
}
