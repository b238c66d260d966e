using pridelix.Helpers.Settings;

namespace pridelix.Util.Constants
{
    // partial: areas add their own constants in their own part.
    public static partial class Constants
    {
        // The site's web root: shared links are made from it.
        public static string BASE_WEB_URL => ConfigurationSettings.ApiBaseUrl;
    }
}
