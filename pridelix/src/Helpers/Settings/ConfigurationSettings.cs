/*
 * Holds fixed app values, a trial length in days and a demo code, plus the API base URLs read from
 * BuildSettings.
 */
namespace pridelix.Helpers.Settings
{
    public class ConfigurationSettings
    {
        public static int AppTrialDays => 10;

        public static string DemoCode => "1234";

        public static string ApiBaseUrl => BuildSettings.baseUrl;

        public static string ApiBaseUtilUrl => BuildSettings.baseUtilUrl;
    }
}
