using System;
using pridelix.IoC;
using System.Globalization;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Menu;
using pridelix.Interfaces.Services.Settings;
using pridelix.Models.Common;
using pridelix.ViewModels.Base;
using pridelix.ViewModels.Common;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Dashboard
{
    // The dashboard's start: its services and tab view models, the tabs told when the dashboard appears,
    // the subscription / trial state and the tab view's orientation.
    public partial class DashboardViewModel
    {
        /// <summary>
        /// Assigned at type initialization, so the value exists before any instance stores a paid
        /// status.
        /// </summary>
        static DashboardViewModel()
        {
            PaidSubscriptionStatusiOSSubActive = "iOS Sub Active";
        }

        readonly ISubscriptionService _subscriptionService;
        readonly bool _firstStart;

        // The trial banner (shown without a subscription): the days left, or that the trial has ended.
        [ObservableProperty]
        string _trialBannerText;

        /// <summary>
        /// Builds the dashboard from its services and the seven tab view models.
        /// </summary>
        public DashboardViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService, IDeviceInfoService deviceInfoService,
            IMenuService menuService, IAuthenticationService authenticationService, ISubscriptionService subscriptionService,
            HomeViewModel homeViewModel, LatestNewsViewModel latestNewsViewModel, PopularViewModel popularViewModel,
            PollsViewModel pollsViewModel, VideosViewModel videosViewModel, ElectionsViewModel electionsViewModel,
            CrosswordsLandingPageViewModel crosswordsViewModel)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            SecureStorageService = secureStorageService;
            DeviceInfoService = deviceInfoService;
            MenuService = menuService;
            _authenticationService = authenticationService;
            _subscriptionService = subscriptionService;
            // The first start is the one before any installation date was stored (the trial's check stores it).
            _firstStart = string.IsNullOrEmpty(secureStorageService.InstallationDate);

            HomeViewModel = homeViewModel;
            LatestNewsViewModel = latestNewsViewModel;
            PopularViewModel = popularViewModel;
            PollsViewModel = pollsViewModel;
            VideosViewModel = videosViewModel;
            ElectionsViewModel = electionsViewModel;
            CrosswordsViewModel = crosswordsViewModel;

            // Exposed as a plain Action so other code can rerun the subscription check.
            RefreshValidateSubcriptionAction = RefreshValidateSubscription;

            // The menu and the dashboard's commands (DashboardViewModel.Menu.cs).
            ShowFlyoutMenuCommand = new Xamarin.Forms.Command(ShowFlyoutMenu);
            HideFlyoutMenuCommand = new Xamarin.Forms.Command(HideFlyoutMenu);
            GoToSettingsPageCommand = new Xamarin.Forms.Command(GoToSettingsPage);
            ChangeCurrentTabCommand = new Xamarin.Forms.Command<object>(ChangeCurrentTab);
            GoToPrivacyPolicyPageCommand = new Xamarin.Forms.Command(GoToPrivacyPolicyPage);
            SelectionChangedCommand = new Xamarin.Forms.Command<object>(SelectionChanged);
            GoToSubscriptionPageCommand = new Xamarin.Forms.Command(GoToSubscriptionPage);
            GoToTermsOfUsePageCommand = new Xamarin.Forms.Command(GoToTermsOfUsePage);
            GoToNewsletterCommand = new Xamarin.Forms.Command(GoToNewsletter);
            MenuItemSelectedCommand = new Xamarin.Forms.Command<ListRowModel>(MenuItemSelected);
            MenuHeaderSelectedCommand = new Xamarin.Forms.Command<ListModel>(MenuHeaderSelected);
            // Not awaited: the dashboard shows while the menu loads. LoadMenuAsync logs its own
            // failures.
            _ = LoadMenuAsync();
        }

        /// <summary>
        /// A new array on each read. TellTabsTheyAppear calls the tabs in this order.
        /// </summary>
        public BaseViewModel[] TabViewModels => new BaseViewModel[]
        {
            HomeViewModel, LatestNewsViewModel, PopularViewModel, PollsViewModel, VideosViewModel, ElectionsViewModel, CrosswordsViewModel
        };

        // The tabs are views inside this page, not pages: each tab's view model hears of the page's appearing from here.
        void TellTabsTheyAppear()
        {
            foreach (var tab in TabViewModels)
                tab.OnAppearing();
        }

        /// <summary>
        /// Swiping between tabs is off only in landscape. IsSwipeEnabled is a plain property, so
        /// its change is raised here by hand.
        /// </summary>
        void UpdateTabviewOrientation(DisplayOrientation orientation)
        {
            IsSwipeEnabled = orientation != DisplayOrientation.Landscape;
            OnPropertyChanged(nameof(IsSwipeEnabled));
        }

        // Paid subscription, else the free trial (ConfigurationSettings.AppTrialDays).
        async Task ValidateSubscriptionSynchronouslyAsync()
        {
            // Runs on a pool thread (see RefreshValidateSubscription), so storage is written there
            // and only the bound properties move to the main thread.
            var trialDaysLeft = _subscriptionService.TrialDaysLeft();
            var hasSubscription = SecureStorageService.HasValidSubscription;
            // A trial is active only with at least one day left. With -3 days, the shown count is
            // "0", the banner says the trial expired, and the session is "Limited" unless there is
            // a subscription.
            var trialActive = trialDaysLeft > 0;
            var sessionStatus = hasSubscription || trialActive ? AppSessionStatusFull : AppSessionStatusLimited;
            // A subscription wins over the trial, and an active trial wins over an expired one.
            var paidStatus = hasSubscription ? PaidSubscriptionStatusiOSSubActive
                : trialActive ? PaidSubscriptionStatusTrialActive : PaidSubscriptionStatusTrialExpired;
            SecureStorageService.AppSessionStatus = sessionStatus;
            SecureStorageService.PaidSubscriptionStatus = paidStatus;

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                IsSubscriptionValid = hasSubscription || trialActive;
                ShowTrialBanner = !hasSubscription;
                PendingFreeTrialDays = Math.Max(trialDaysLeft, 0).ToString(CultureInfo.InvariantCulture);
                TrialBannerText = trialActive ? $"Free trial: {PendingFreeTrialDays} days left" : "Your free trial has expired";
            });
            // Logged once per check, after the bound properties are updated.
            LogSessionEvent(sessionStatus, paidStatus);
        }

        const int RateDialogVisits = 5;
        // The start (its Application) whose visit is counted: a login's new dashboard is not another visit.
        static object _visitCountedFor;

        // Each start is a visit (counted on phones); at the RateDialogVisits-th the rate dialog is offered, once.
        async Task<bool> ShowInitialRateDialog()
        {
            // Tablets neither count visits nor get the dialog. A repeat call under the same
            // Application returns here, so the counter rises once per start.
            if (_visitCountedFor == Xamarin.Forms.Application.Current || App.AppIsTabletFormFactor)
                return false;
            _visitCountedFor = Xamarin.Forms.Application.Current;
            var visits = SecureStorageService.TotalOfVisits + 1;
            SecureStorageService.TotalOfVisits = visits;
            // ShowRateDialogDate is MinValue until the dialog is first offered, and after that it
            // is never offered again.
            if (visits < RateDialogVisits || SecureStorageService.ShowRateDialogDate != DateTime.MinValue)
                return false;
            // Stored before navigating, so a failed navigation still counts as the one offer.
            SecureStorageService.ShowRateDialogDate = DateTime.UtcNow;
            // True only when the dialog opened, so OnAppearing shows no second dialog after it.
            return (await NavigationService.NavigateAsync(NavigationRoutes.RateAppDialog)).Success;
        }

        // The welcome dialog (with its way to the settings) is shown on the first start only.
        async Task<bool> ShouldShowWelcomeOfferDialog()
        {
            if (IsWelcomeDialogShowed || !_firstStart)
                return false;
            // Marked before navigating, so an appearance during the navigation cannot open it
            // again.
            IsWelcomeDialogShowed = true;
            return (await NavigationService.NavigateAsync(NavigationRoutes.WelcomeDialog)).Success;
        }

        // No message source exists in this app yet (no store state nor server feed carries a pending-payment text): nothing to show.
        void ShowPendingPaidTextMessageDialog()
        {
        }
    }
}
