/*
 * Supplies the strings that analytics events are named and keyed with: parameter keys, fixed event
 * names, and a page name derived from a view model type. GetPageName looks the type up in
 * ViewModelTypes, so each listed view model reports its NavigationRoutes name. Any other type
 * falls back to its class name with "ViewModel" removed. Every member here is a string or a
 * lookup; nothing in this class sends or records an event.
 */
using System;
using System.Collections.Generic;
using pridelix.Dialogs.CrosswordHintShow;
using pridelix.Dialogs.Login;
using pridelix.Dialogs.QuickLinksPopup;
using pridelix.Dialogs.Subscription;
using pridelix.Helpers.Settings;
using pridelix.IoC;
using pridelix.Views.Pages.Videos;
using pridelix.Views.Common.UserSettings.Login;
using pridelix.Views.Common.UserSettings.NewSubscriptionView;
using pridelix.Views.Navigation;
using pridelix.ViewModels.Common;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Dialogs;
using pridelix.ViewModels.Videos;
using pridelix.ViewModels.Webview;

namespace pridelix.Helpers.Extensions
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Parameter keys, all in lower snake case; changing one renames that key in every event
        /// that uses it.
        /// </summary>
        public static class ParameterNames
        {
            public const string Action = "action";
            public const string State = "state";
            public const string Url = "url";
            public const string DayOfWeek = "day_of_week";
            public const string Frequency = "frequency";
            public const string TimeOfDay = "time_of_day";
            public const string Enabled = "enabled";
            public const string Text = "text";
            public const string Background = "background";
            public const string Foreground = "foreground";
            public const string Launch = "launch";
            public const string Date = "date";
            public const string Type = "type";
        }

        /// <summary>
        /// These are const, so their values are copied into the calling code at compile time and
        /// callers must be rebuilt to see a change.
        /// </summary>
        public const string ClickEvent = "Click";
        public const string SwipeEvent = "Swipe";
        public const string DeepLinkEvent = "DeepLink";
        public const string InAppLinkEvent = "InAppLink";
        public const string ExternalLinkEvent = "ExternalLink";

        /// <summary>
        /// Each holds its own field name through nameof, so LoginEvent is "LoginEvent" and renaming
        /// the field renames the event.
        /// </summary>
        public static readonly string LoginEvent = nameof(LoginEvent);
        public static readonly string LogoutEvent = nameof(LogoutEvent);
        public static readonly string PlaidAccountAdded = nameof(PlaidAccountAdded);
        public static readonly string SetupWizardCompleted = nameof(SetupWizardCompleted);

        /// <summary>
        /// Keyed by exact runtime type, so a subclass of a listed view model is not matched and
        /// gets its own stripped class name. Example: DashboardViewModel gives "DashboardPage",
        /// while an unlisted WelcomeViewModel gives "Welcome". Replace strips every occurrence, so
        /// a class named "AViewModelViewModel" gives "A". The route values are read from
        /// NavigationRoutes when AnalyticsHelper is first initialized. A null type makes the
        /// dictionary lookup throw ArgumentNullException.
        /// </summary>
        static readonly Dictionary<Type, string> ViewModelTypes = new Dictionary<Type, string>
        {
        [typeof(CrosswordsPageViewModel)] = NavigationRoutes.CrosswordsPage,
        [typeof(CrosswordHintDialogViewModel)] = NavigationRoutes.CrosswordHintDialog,
        [typeof(SubscriptionViewModel)] = NavigationRoutes.SubscriptionDialog,
        [typeof(SubscriptionPageViewModel)] = NavigationRoutes.SubscriptionPage,
        [typeof(PollsDetailsViewModel)] = NavigationRoutes.PollsDetailsPage,
        [typeof(CrosswordsLandingPageViewModel)] = NavigationRoutes.CrosswordsLandingPage,
        [typeof(LoginDialogViewModel)] = NavigationRoutes.LoginDialog,
        [typeof(PopularViewModel)] = NavigationRoutes.PopularPage,
        [typeof(SettingsViewModel)] = NavigationRoutes.SettingsPage,
        [typeof(WebviewViewModel)] = NavigationRoutes.WebviewPage,
        [typeof(YouTubeViewModel)] = NavigationRoutes.YoutubePage,
        [typeof(EmbedcodeViewModel)] = NavigationRoutes.EmbedcodePage,
        [typeof(QuickLinksViewModel)] = NavigationRoutes.QuickLinksDialog,
        [typeof(ContactPageViewModel)] = NavigationRoutes.ContactPage,
        [typeof(RemoteVideoViewModel)] = NavigationRoutes.RemoteVideoPage,
        [typeof(DashboardViewModel)] = NavigationRoutes.DashboardPage
        };

        // The name a page is reported under: its route, else its view model's name without "ViewModel".
        public static string GetPageName(Type viewModelType) =>
            ViewModelTypes.TryGetValue(viewModelType, out var name) ? name : viewModelType.Name.Replace("ViewModel", string.Empty);
    }
}
