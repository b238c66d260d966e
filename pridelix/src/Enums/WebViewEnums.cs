namespace pridelix.Enums.WebViewEnums
{
    // What a DALDEFENWebView shows.
    public enum WebViewUsedFor
    {
        /// <summary>
        /// The values are implicit: Content is 0 and Challenge is 1, so reordering them changes
        /// both.
        /// </summary>
        Content,
        Challenge
    }
}
