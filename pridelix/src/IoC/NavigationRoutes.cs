/*
 * Route names shared by the container registration and by AnalyticsHelper. Each field holds its
 * own name through nameof, so DashboardPage is "DashboardPage". Renaming a field therefore changes
 * both the navigation key and the page name that analytics reports.
 */
namespace pridelix.IoC
{
    public static class NavigationRoutes
    {
        /// <summary>
        /// These fields are static but neither readonly nor const. ContainerRegistryExtension and
        /// AnalyticsHelper copy the current value when they run, so a value assigned later reaches
        /// neither the registered routes nor ViewModelTypes.
        /// </summary>
        public static string NavigationPage = nameof(NavigationPage);
        public static string DashboardPage = nameof(DashboardPage);
        public static string WebviewPage = nameof(WebviewPage);
        public static string RemoteVideoPage = nameof(RemoteVideoPage);
        public static string YoutubePage = nameof(YoutubePage);
        public static string EmbedcodePage = nameof(EmbedcodePage);
        public static string PollsDetailsPage = nameof(PollsDetailsPage);
        public static string PopularPage = nameof(PopularPage);
        public static string SettingsPage = nameof(SettingsPage);
        public static string SubscriptionDialog = nameof(SubscriptionDialog);
        public static string SubscriptionPage = nameof(SubscriptionPage);
        public static string QuickLinksDialog = nameof(QuickLinksDialog);
        public static string SettingsInformationDialog = nameof(SettingsInformationDialog);
        public static string WelcomeDialog = nameof(WelcomeDialog);
        public static string UpdateAppDialog = nameof(UpdateAppDialog);
        public static string ContactPage = nameof(ContactPage);
        public static string LoginDialog = nameof(LoginDialog);
        public static string CrosswordsPage = nameof(CrosswordsPage);
        public static string CrosswordsLandingPage = nameof(CrosswordsLandingPage);
        public static string CrosswordHintDialog = nameof(CrosswordHintDialog);
        public static string LinkAppleToDALDEFENDialog = nameof(LinkAppleToDALDEFENDialog);
        public static string SyncWithWebDialog = nameof(SyncWithWebDialog);
        public static string NoSubscriptionDialog = nameof(NoSubscriptionDialog);
        public static string RateAppDialog = nameof(RateAppDialog);
        public static string MoreInfoDialog = nameof(MoreInfoDialog);
        public static string NavigationDashboardPage = nameof(NavigationDashboardPage);
    }
}
