namespace pridelix.Resources.Themes
{
    // Resource keys of the theme dictionaries (AppResources/AppStyles).
    public static class Theme
    {
        /// <summary>
        /// nameof makes the key equal its own name, so a rename keeps the key and its name in step.
        /// </summary>
        public const string OffWhiteApplicationBackgroundColor = nameof(OffWhiteApplicationBackgroundColor);
    }

    // Navigation parameters that carry a page's colours.
    public static class Parameters
    {
        /// <summary>
        /// Each key is its own name, so sender and receiver only need to share these constants.
        /// </summary>
        public const string StatusBarColor = nameof(StatusBarColor);
        public const string PageBackgroundColorKey = nameof(PageBackgroundColorKey);
    }
}
