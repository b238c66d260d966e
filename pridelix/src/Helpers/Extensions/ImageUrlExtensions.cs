namespace pridelix.Helpers.Extensions
{
    /// <summary>
    /// Image URL helpers; the one variation returns its input unchanged, null included.
    /// </summary>
    public static class ImageUrlExtensions
    {
        /// <summary>
        /// The image variation the app shows for a related video: the site serves one size, so the URL stays as it is.
        /// </summary>
        public static string ExchangeWithImageVariation(this string url) => url;
    }
}
