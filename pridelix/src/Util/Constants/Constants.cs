using pridelix.Helpers.Settings;

namespace pridelix.Util.Constants
{
    /// <summary>
    /// BASE_WEB_URL is read from ConfigurationSettings on each access instead of being fixed as a
    /// const.
    /// </summary>
    public static class Constants
    {
        // The site's web root: shared links are made from it.
        public static string BASE_WEB_URL => ConfigurationSettings.ApiBaseUrl;
    }
}
