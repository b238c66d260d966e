/*
 * Dashboard state for a tabbed main page: it holds the per-tab view models, the flyout menu item
 * lists and the tab view, and sizes menu columns from the page width. Navigation callbacks reapply
 * the tab orientation from the current display, and arriving on the page starts a background
 * subscription check. Each appearance notifies the tabs, then offers at most one dialog, tried in
 * a fixed order. Session analytics are sent as a "session" event with two status fields.
 */
using Plugin.InAppBilling;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Extensions;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Menu;
using pridelix.Models.Common;
using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using pridelix.Constants;
using Models = pridelix.Models;
using Xamarin.Essentials;
using pridelix.ViewModels.Base;
using pridelix.ViewModels.Common;
using Browser = Xamarin.Essentials.Browser;
using DeviceInfo = Xamarin.Essentials.DeviceInfo;
using pridelix.Services.Common;

namespace pridelix.ViewModels.Dashboard
{
    public partial class DashboardViewModel : BaseViewModel
    {
        #region Static Properties

        /// <summary>
        /// Static, so one value is shared by every DashboardViewModel instance.
        /// </summary>
        public static bool StopRefreshinWebView;

        public const string ShowSubscriptionKey = "ShowSubscriptionKey";
        public const string IsLoginSuccessParam = "IsLoginSuccess";

        public const string AppSessionStatusFull = "Full";
        public const string AppSessionStatusLimited = "Limited";

        public const string PaidSubscriptionStatusTrialActive = "Trial Active";
        public const string PaidSubscriptionStatusTrialExpired = "Trial Expired";
        /// <summary>
        /// Unlike the neighbouring constants, these two are mutable static fields, so their text is
        /// set at run time and they stay null until assigned.
        /// </summary>
        public static string PaidSubscriptionStatusiOSSubActive;
        public static string PaidSubscriptionStatusiOSSubExpired;
        public const string PaidSubscriptionStatusAdFreeSubActive = "Ad-Free Sub Active";
        public const string PaidSubscriptionStatusAdFreeSubExpired = "Ad-Free Sub Expired";

        #endregion Static Properties

        #region Private Properties

        [ObservableProperty]
        private bool _isMenuOpen;
        [ObservableProperty]
        private bool _subscriptionValidated;
        /// <summary>
        /// ItemOpacity is computed from this flag, so a change here also raises a change
        /// notification for ItemOpacity.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ItemOpacity))]
        private bool _isSubscriptionValid;
        [ObservableProperty]
        private string _pendingFreeTrialDays;
        [ObservableProperty]
        private bool _showTrialBanner;
        [ObservableProperty]
        private bool _isWelcomeDialogShowed;

        private readonly ISecureStorageService SecureStorageService;
        private readonly IDeviceInfoService DeviceInfoService;
        private readonly IMenuService MenuService;
        private readonly IAuthenticationService _authenticationService;
        private int _selectedIndex;
        private string _loggedMessage;
        private double _pageWidth;
        private double _menuColumsWidth;
        private bool _showRateDialog;
        private List<ListModel> _menuLeftItems;
        private List<ListModel> _menuRigthItems;
        private bool _isLeftSide;

        #endregion Private Properties

        #region Public Commands

        public ICommand ShowFlyoutMenuCommand { get; }
        public ICommand HideFlyoutMenuCommand { get; }
        public ICommand GoToSettingsPageCommand { get; }
        public ICommand ChangeCurrentTabCommand { get; }
        public ICommand GoToPrivacyPolicyPageCommand { get; }
        public ICommand SelectionChangedCommand { get; }
        public ICommand GoToSubscriptionPageCommand { get; }
        public ICommand GoToTermsOfUsePageCommand { get; }
        public ICommand GoToNewsletterCommand { get; }
        public ICommand MenuItemSelectedCommand { get; }
        public ICommand MenuHeaderSelectedCommand { get; }

        public int DefaultTheme { get; set; }

        public bool IsSwipeEnabled { get; set; }

        public Action RefreshValidateSubcriptionAction { get; }

        public HomeViewModel HomeViewModel { get; set; }

        public LatestNewsViewModel LatestNewsViewModel { get; set; }

        public PopularViewModel PopularViewModel { get; set; }

        public PollsViewModel PollsViewModel { get; set; }

        public VideosViewModel VideosViewModel { get; set; }

        public ElectionsViewModel ElectionsViewModel { get; set; }

        public CrosswordsLandingPageViewModel CrosswordsViewModel { get; set; }

        public SfTabView MainTabview { get; set; }

        public View FlyoutMenu { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// The setter notifies only when the whole list is replaced; adding to or removing from the
        /// existing List raises nothing, so bound views will not refresh.
        /// </summary>
        public List<ListModel> MenuLeftItems
        {
            get => _menuLeftItems;
            set
            {
                _menuLeftItems = value;
                OnPropertyChanged();
            }
        }

        public List<ListModel> MenuRigthItems
        {
            get => _menuRigthItems;
            set
            {
                _menuRigthItems = value;
                OnPropertyChanged();
            }
        }

        #endregion Public Commands

        #region Public Properties

        /// <summary>
        /// Fully opaque with a valid subscription, half transparent otherwise.
        /// </summary>
        public double ItemOpacity => IsSubscriptionValid ? 1 : 0.5;
        public int SelectedIndex

        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Derives MenuColumsWidth from the width by device class. Each branch returns, so
        /// thresholds must stay in descending order for the first match to win. On phones, 700
        /// gives 233.3 (a third), 350 gives 350 (full width) and 500 gives 250 (a half).
        /// </summary>
        public double PageWidth
        {
            get => _pageWidth;
            set
            {
                _pageWidth = value;
                if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                {
                    if (value > 600)
                    {
                        MenuColumsWidth = value / 3;
                        return;
                    }
                    if (value < 400)
                    {
                        MenuColumsWidth = value / 1;
                        return;
                    }
                    MenuColumsWidth = value / 2;
                    return;
                }
                // Set for Tablet
                if (value > 1800)
                {
                    MenuColumsWidth = value / 7;
                    return;
                }
                if (value > 1300)
                {
                    MenuColumsWidth = value / 5;
                    return;
                }

                if (value > 900)
                {
                    MenuColumsWidth = value / 3;
                    return;
                }

                MenuColumsWidth = value / 2;

            }
        }

        /// <summary>
        /// Written only by the PageWidth setter in this class; each write raises a change
        /// notification even if the value is unchanged.
        /// </summary>
        public double MenuColumsWidth
        {
            get => _menuColumsWidth;
            set { _menuColumsWidth = value; OnPropertyChanged(); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Leaving the page re-enables swiping and reapplies the orientation from the display as it
        /// is now. IsSwipeEnabled is an auto-property, so this assignment raises no change
        /// notification.
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            var deviceInfo = DeviceDisplay.MainDisplayInfo;
            IsSwipeEnabled = true;
            UpdateTabviewOrientation(deviceInfo.Orientation);

        }

        /// <summary>
        /// The subscription check is started but not awaited, because RefreshValidateSubscription
        /// is async void, so navigation finishes before validation does.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            var deviceInfo = DeviceDisplay.MainDisplayInfo;
            UpdateTabviewOrientation(deviceInfo.Orientation);

            RefreshValidateSubscription();
        }

        /// <summary>
        /// Each dialog check returns true when it showed its dialog, ending the method early. At
        /// most one of the rate, welcome-offer and pending-paid dialogs appears per appearance, in
        /// that priority.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            TellTabsTheyAppear();

            if (await ShowInitialRateDialog()) return;
            if (await ShouldShowWelcomeOfferDialog()) return;
            ShowPendingPaidTextMessageDialog();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Does nothing while MainTabview is null. The header colour is a UI property, so it is set
        /// on the main thread, with the theme flag taken from whether the AppDefinedTheme command
        /// can execute. The returned task is not awaited, so the colour may change after this
        /// method returns.
        /// </summary>
        private void SetTabViewColors()
        {
            if (MainTabview != null)
            {
                Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() =>
                {
                    var settings = new TabViewSettings();

                    settings.Apply(ApplicationCommands.AppDefinedTheme.CanExecute(null));

                    this.MainTabview.TabHeaderBackgroundColor = settings.TabContainerBackgroundColor;
                });
            }

        }

        /// <summary>
        /// SubscriptionValidated is set to true on the main thread before validation starts. The
        /// validation then runs on a thread-pool thread so the UI thread stays free, and it is
        /// awaited so this method finishes only after it completes.
        /// </summary>
        async void RefreshValidateSubscription()
        {
            await MainThread.InvokeOnMainThreadAsync(() => this.SubscriptionValidated = true);
            var validateSubcriptionTask = Task.Run(ValidateSubscriptionSynchronouslyAsync);
            await validateSubcriptionTask;
        }

        /// <summary>
        /// Sends one "session" analytics event whose two fields are the given strings, unchanged.
        /// </summary>
        void LogSessionEvent(string appSessionStatus, string paidSubcriptionStatus)
        {
            AnalyticsService.LogEvent("session", new Dictionary<string, string>
            {
                ["app_session_status"] = appSessionStatus,
                ["paid_subscription_status"] = paidSubcriptionStatus
            });
        }

        #endregion Private Methods
    }
}
