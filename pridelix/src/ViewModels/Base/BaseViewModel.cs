/*
 * Common base for the app's view models. It holds the Prism navigation, page dialog and dialog
 * services plus an analytics service, and builds the go-back, share and show-options commands.
 * Prism calls the lifecycle hooks, which are empty virtual methods for subclasses to override. The
 * exception is the explicit OnAppearing, which first reports the page name to analytics. Helpers
 * show and hide a loading popup, log analytics events, and turn an exception into a crash report
 * followed by a user alert.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using pridelix.ErrorResources;
using pridelix.Helpers.Extensions;
using pridelix.Interfaces.Platform;
using pridelix.Resources;
using pridelix.Util.Constants;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace pridelix.ViewModels.Base
{
    public class BaseViewModel : ObservableObject, INavigationAware, INavigatedAware, IInitialize, IInitializeAsync, IPageLifecycleAware
    {
        public readonly INavigationService NavigationService;

        protected readonly IPageDialogService PageDialogService;

        protected readonly IDialogService DialogService;

        protected readonly IFirebaseAnalyticsService AnalyticsService;

        public BaseViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
        {
            NavigationService = navigationService;
            PageDialogService = pageDialogService;
            AnalyticsService = analyticsService;
            DialogService = dialogService;

            // The commands are created once here. Their setters are private, so subclasses that
            // want other behaviour override InvokedGoBackCommand instead of replacing the command.
            GoBackCommand = new Command(InvokedGoBackCommand);
            ShareCommand = new Command(InvokedShareCommand);
            ShowOptionsCommand = new Command(InvokedShowOptionsCommand);
        }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual Task InitializeAsync(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }

        public virtual void OnAppearing()
        {
        }

        // Prism tells the shown page's view model: the page is reported to analytics, then OnAppearing runs.
        void IPageLifecycleAware.OnAppearing()
        {
            TrackPageView();
            OnAppearing();
        }

        public virtual void OnDisappearing()
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        #region -- Public Methods --

        #region Commands

        public ICommand GoBackCommand { get; private set; }

        public ICommand ShareCommand { get; private set; }

        public ICommand ShowOptionsCommand { get; private set; }

        #endregion

        /// <summary>
        /// Both properties are write-only from outside, since their getters are private.
        /// </summary>
        public virtual bool IsWebView { set; private get; } = false;

        public bool ShowBackButtonTitle { set; private get; } = true;

        public virtual void InvokedGoBackCommand()
        {
            // The navigation task is not awaited, so the command returns before the back
            // navigation finishes.
            NavigationService.GoBackAsync();
        }

        async void InvokedShareCommand(object uri)
        {
            // The command parameter is appended to the base web URL. For example, "news/1" shares
            // BASE_WEB_URL followed by "news/1". A parameter that is not a string becomes null, so
            // only the base URL is shared.
            await Share.RequestAsync(new ShareTextRequest(Util.Constants.Constants.BASE_WEB_URL + (uri as string)));
        }

        void InvokedShowOptionsCommand()
        {
            // Setting the property through SetProperty raises PropertyChanged, so a bound overlay
            // appears.
            IsOptionsVisible = true;
        }

        bool _isOptionsVisible;

        // The page's options overlay (open in browser, share, copy); BasePage.CloseAllPopup hides it.
        public bool IsOptionsVisible
        {
            get => _isOptionsVisible;
            set => SetProperty(ref _isOptionsVisible, value);
        }

        public void ShowLoading(string message = "")
        {
            // Opens the dialog registered under the name "Loader". HideLoading closes the loader
            // by popping the top popup.
            DialogService.ShowDialog("Loader");
        }

        public void HideLoading()
        {
            // The count check means nothing is popped when no popup is open. The pop is not
            // awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
        }

        void TrackPageView()
        {
            // The page name comes from the runtime type, so each subclass is reported under its
            // own name.
            AnalyticsService.SetPageName(AnalyticsHelper.GetPageName(GetType()));
        }

        void TrackWebPageView()
        {
        }

        public void LogEvent(string eventAction, string name)
        {
            AnalyticsService.LogEvent(eventAction, name);
        }

#pragma warning disable CA1031 // Do not catch general exception types
        /// <summary>
        /// The crash is recorded first. The loader is then hidden and the alert is shown on the
        /// main thread, because both touch the UI. The method returns before the alert appears.
        /// </summary>
        public void LogException(Exception ex)
        {
            AnalyticsService.RegisterCrash(ex);
            Device.BeginInvokeOnMainThread(async () =>
            {
                HideLoading();
                // The title and message come from a helper that maps the exception to per-platform
                // text.
                var msg = ErrorMsgByPlatform.MsgByPlatformAll(ex);
                await PageDialogService.DisplayAlertAsync(msg.Title, msg.Message, Resources.AppResources.OKButton);
            });
        }

        #endregion
    }
#pragma warning restore CA1031 // Do not catch general exception types
}
