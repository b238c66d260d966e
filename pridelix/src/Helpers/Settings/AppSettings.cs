/*
 * Exposes the SendGrid key and the monthly and yearly subscription ids, each read from
 * BuildSettings on every access.
 */
namespace pridelix.Helpers.Settings
{
    public class AppSettings
    {
        public static string SendGridKey => BuildSettings.sendGridSecretKey;

        public static string MonthlyId => BuildSettings.monthlySubscriptionId;

        public static string YearId => BuildSettings.yearlySubscriptionId;
    }
}
