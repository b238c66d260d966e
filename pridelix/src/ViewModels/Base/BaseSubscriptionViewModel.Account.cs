/*
 * Connects the subscription screens' shared view model to storage, authentication and subscription
 * services, and gives it small helpers for connectivity, analytics, popups and the loading
 * indicator. The constructor hands navigation, dialog and analytics services to the base class and
 * keeps the other three. AnalyticsConstants holds the event, action and label strings that
 * TrackEvent joins into analytics entries.
 */
using System.Threading.Tasks;
using Plugin.InAppBilling;
using pridelix.Helpers.Settings;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Base
{
    // The services and helpers of the subscription screens (settings, subscription page and dialog).
    public partial class BaseSubscriptionViewModel
    {
        /// <summary>
        /// Protected so derived screens can use it directly; it is set once, in the constructor.
        /// </summary>
        protected readonly ISubscriptionService SubscriptionService;

        public BaseSubscriptionViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService, IAuthenticationService authenticationService,
            ISubscriptionService subscriptionService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            SecureStorageService = secureStorageService;
            _authenticationService = authenticationService;
            SubscriptionService = subscriptionService;

            // After a login, logout or purchase the shown state is read again.
            RefreshValidateSubcriptionAction = OnAppearing;
        }

        // The product ids of the monthly and the yearly subscription.
        static string[] SubscriptionProductIds => new[] { AppSettings.MonthlyId, AppSettings.YearId };

        /// <summary>
        /// True only when the device reports full internet access; Local, ConstrainedInternet, None
        /// and Unknown all count as offline.
        /// </summary>
        static bool CheckConnectivity() => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// The action goes through unchanged and the event name and label are joined with an
        /// underscore: TrackEvent(EventName.logout, Action.Tap, EventLabel.LogoutSuccess) logs
        /// action "tap" with "logout_logout_success".
        /// </summary>
        void TrackEvent(string eventName, string action, string label) => LogEvent(action, $"{eventName}_{label}");

        /// <summary>
        /// Pushes onto the shared popup stack; the returned task is the push itself.
        /// </summary>
        static Task ShowPopupAsync(PopupPage popup) => PopupNavigation.Instance.PushAsync(popup);

        /// <summary>
        /// Wraps the synchronous ShowLoading in a task so callers can await it with other steps;
        /// awaiting it returns at once.
        /// </summary>
        Task ShowLoadingIndicatorAsync()
        {
            ShowLoading();
            return Task.CompletedTask;
        }
    }

    // Analytics names of the subscription events.
    public static class AnalyticsConstants
    {
        /// <summary>
        /// Event names, the first part of the joined name that TrackEvent builds.
        /// </summary>
        public static class EventName
        {
            public const string Subscriptions = "subscriptions";
            public const string logout = "logout";
        }

        /// <summary>
        /// Actions, logged unchanged as the event's action.
        /// </summary>
        public static class Action
        {
            public const string RestorePurchase = "restore_purchase";
            public const string Click = "click";
            public const string Tap = "tap";
            public const string Submit = "submit";
        }

        /// <summary>
        /// Labels, appended after the event name and an underscore.
        /// </summary>
        public static class EventLabel
        {
            public const string RestorePurchaseSubmitted = "restore_purchase_submitted";
            public const string ExistingAccountLogin = "existing_account_login";
            public const string LogoutNoted = "logout_noted";
            public const string LogoutSubmit = "logout_submit";
            public const string LogoutSuccess = "logout_success";
            public const string ProfileLogoutConfirmClick = "profile_logout_confirm_click";
            public const string Submitted = "submitted";
            public const string PurchaseUnverified = "purchase_unverified";
            public const string SyntchronizationSuccess = "synchronization_success";
            public const string SyntchronizationFailed = "synchronization_failed";
        }
    }
}
