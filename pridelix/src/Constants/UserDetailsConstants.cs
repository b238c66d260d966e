namespace pridelix.Constants
{
    /// <summary>
    /// The opening and closing markers are always used as a pair around one title.
    /// </summary>
    public static class UserDetailsConstants
    {
        // Markers around the title part of a race's small under-title; shown as <strong>...</strong>.
        public const string DatatableTitleFormat = "[b]";
        public const string DatatableBackTitleFormat = "[/b]";
    }
}
