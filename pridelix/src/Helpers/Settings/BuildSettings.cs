/*
 * Values read from process environment variables, each named exactly like its property. Every
 * access reads the variable again. An unset variable gives null, so callers must handle a missing
 * value.
 */
using System;

namespace pridelix.Helpers.Settings
{
    public static class BuildSettings
    {
        public static string baseUrl => Environment.GetEnvironmentVariable(nameof(baseUrl));

        public static string baseUtilUrl => Environment.GetEnvironmentVariable(nameof(baseUtilUrl));

        public static string sendGridSecretKey => Environment.GetEnvironmentVariable(nameof(sendGridSecretKey));

        public static string sendGridHost => Environment.GetEnvironmentVariable(nameof(sendGridHost));

        public static string contactEmail => Environment.GetEnvironmentVariable(nameof(contactEmail));

        public static string monthlySubscriptionId => Environment.GetEnvironmentVariable(nameof(monthlySubscriptionId));

        public static string yearlySubscriptionId => Environment.GetEnvironmentVariable(nameof(yearlySubscriptionId));
    }
}
