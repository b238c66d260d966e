using CommunityToolkit.Mvvm.Input;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.Models;
using pridelix.Resources;
using pridelix.Resources.Themes;
using pridelix.ViewModels.Dialogs;
using pridelix.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Plugin.InAppBilling;
using Refit;
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Prism.Navigation;
using pridelix.Views.Dialogs;
using Rg.Plugins.Popup.Extensions;
using pridelix.Helpers.Enums;
using Prism.Services.Dialogs;
using Syncfusion.Licensing;
using CommunityToolkit.Mvvm.ComponentModel;

namespace pridelix.ViewModels.Base
{
    public partial class BaseSubscriptionViewModel : BaseViewModel
    {
        public const string IsLoginSuccessParam = "IsLoginSuccess";
        public const string IsSyncedSuccesParam = "IsSyncedSucces";

        private readonly ISecureStorageService SecureStorageService;
        private readonly IAuthenticationService _authenticationService;

        private string _transactionId = String.Empty;

        [ObservableProperty] private bool _showSyncButton;
        [ObservableProperty] private bool _isSubscriptionValid;
        [ObservableProperty] private string _loggedMessage;
        [ObservableProperty] private bool _showLogoutButton;
        [ObservableProperty] private bool _isTrialExpired;

        public Action RefreshValidateSubcriptionAction { private get; set; }
        public bool ShowNavigateBack { set; private get; }

        #region commands

        [RelayCommand]
        async Task MonthlySubcription()
        {
            await SubscribeToProduct(ProductKeys.MonthlySubscriptionProductId);
        }

        [RelayCommand]
        async Task YearlySubcription()
        {
            await SubscribeToProduct(ProductKeys.YearSubscriptionProductId);
        }

        [RelayCommand]
        async Task RestoreSubcription()
        {
            bool connected = CheckConnectivity();

            if (!connected)
            {
                await DialogService.ShowAlertAsync(Strings.NoConnectionMessage, Strings.ConnectionTitle, Strings.CloseButtonText);
                return;
            }

            var billing = CrossInAppBilling.Current;

            var subscriptions = await billing.GetPurchasesAsync(ItemType.Subscription, AppConstants.SUBSCRIPTION_PRODUCT_IDS);

            if (subscriptions?.All(p => p.State != PurchaseState.Purchased) ?? true)
            {
                await ShowPopupAsync(new FailedPopup());
                return;
            }

            var currentSubscription = subscriptions!.Where(p => p.State == PurchaseState.Purchased && AppConstants.SUBSCRIPTION_PRODUCT_IDS.Contains(p.ProductId))
                                           .OrderByDescending(p => p.TransactionDateUtc)
                                           .First();

            TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.RestorePurchase, AnalyticsConstants.EventLabel.RestorePurchaseSubmitted);

            await SyncSubscription(currentSubscription);
        }

        [RelayCommand]
        async Task ShowSuccessAlert()
        {
            await ShowSuccessAlert(true);
        }

        [RelayCommand]
        async Task Login()
        {
            TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.ExistingAccountLogin);

            var navigationResult = await NavigationService.NavigateAsync(AppConstants.LoginPage, new NavigationParameters { { AppConstants.ShowSyncPageParam, true } });

            if (navigationResult!.Success &&
               navigationResult.Exception == null &&
               navigationResult.Parameters.ContainsKey(IsLoginSuccessParam) &&
               navigationResult.Parameters.GetValue<bool>(IsLoginSuccessParam))
                RefreshValidateSubcriptionAction.Invoke();
        }

        [RelayCommand]
        async Task ShowSyncDialog()
        {
            bool connected = CheckConnectivity();

            if (!connected)
            {
                await DialogService.ShowAlertAsync(Strings.NoConnectionMessage, Strings.ConnectionTitle, Strings.CloseButtonText);
                return;
            }

            await ShowPopupAsync(new SyncPopup()).ContinueWith((t) =>
            {
                var dialogResult = t.Result;

                if (dialogResult.Parameters.ContainsKey(IsSyncedSuccesParam) && dialogResult.Parameters.GetValue<bool>(IsSyncedSuccesParam))
                    GoBack();
            });
        }

        [RelayCommand]
        async Task Logout()
        {
            TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Tap, AnalyticsConstants.EventLabel.LogoutNoted);

            var hasInternet = CheckConnectivity();

            if (!hasInternet)
            {
                ShowToast(Strings.NoConnectionMessage, ToastDuration.Long);
                return;
            }

            bool result = await DialogService.ShowConfirmAsync(Strings.Alert_LogoutMessage, Strings.Alert_Logout, "Cancel", Strings.AlertOK);

            if (result)
            {
                var paramers = new DialogParameters { { AppConstants.ProfileTitleParam, Strings.LogingOut } };
                void Action(IDialogResult rsult)
                {
                    bool userNavigatedAway = rsult.Parameters.GetValue<bool>("UserNavigatedAway");

                    if (!userNavigatedAway)
                    {
                        TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Submit, AnalyticsConstants.EventLabel.LogoutSubmit);

                        Logout();
                    }
                }

                await DialogService.ShowDialogAsync(nameof(ActivityIndicatorDialog), paramers, Action);
            }

            void Logout()
            {
                TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.LogoutSuccess);

                Preferences.Set(AppConstants.IsLoggedIn, false);
                Preferences.Set(AppConstants.CurrentUserEmail, null);

                TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.ProfileLogoutConfirmClick);

                NavigationService.NavigateAsync(AppConstants.SignInPage,
                                                new NavigationParameters { { AppConstants.SwitchAppParam, true } },
                                                useModalNavigation: false,
                                                animated: false).FireAndForgetSafeAsync();
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(INavigationParameters parameters)
        {
            parameters.Add(Parameters.StatusBarColor, Theme.OffWhiteApplicationBackgroundColor);
            parameters.Add(Parameters.PageBackgroundColorKey, (Color)Application.Current.Resources["OffWhiteApplicationBackgroundColor"]);

            base.Initialize(parameters as NavigationParameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async void OnAppearing()
        {
            base.OnAppearing();

            var hasInternet = CheckConnectivity();

            var isLoggedIn = Preferences.Get(AppConstants.IsLoggedIn, false);
            var isSubscriptionValid = Preferences.Get(AppConstants.IsSubscriptionValid, false);

            ShowSyncButton = hasInternet && isLoggedIn && isSubscriptionValid;

            IsTrialExpired = isLoggedIn && !isSubscriptionValid && CalendarService.IsTrialExpired();

            {
                var title = Preferences.Get(AppConstants.CurrentUserEmail, Strings.ErrorTitle);
                var parameters = new DialogParameters { { AppConstants.ProfileTitleParam, title } };

                var result = await DialogService.GetEmail_CurrentUserAsync(parameters);

                var success = result.Parameters.GetValue<bool>(AppConstants.PreferencesSuccessParam);
                var email = result.Parameters.GetValue<string>(AppConstants.EmailParam);

                if (!success && email != Strings.ErrorTitle && email != Strings.UnknownIdentityErrorTitle)
                {
                    var error = Strings.UnknownIdentityError;
                    await DialogService.ShowAlertAsync(error, title, Strings.BackToProfileBtn);

                    ShowSyncButton = false;
                    IsSubscriptionValid = false;
                    LoggedMessage = title = error;
                    ShowLogoutButton = !(title == Strings.ErrorTitle || string.IsNullOrWhiteSpace(title));
                }
                else
                {
                    LoggedMessage = title;
                    ShowLogoutButton = true;
                }
            }

            IsSubscriptionValid = hasInternet && isLoggedIn && isSubscriptionValid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        async Task SubscribeToProduct(string productId)
        {
            bool connected = CheckConnectivity();

            if (!connected)
            {
                await DialogService.ShowAlertAsync(Strings.NoConnectionMessage, Strings.ConnectionTitle, Strings.CloseButtonText);
                return;
            }

            var ok = await DialogService.ShowConfirmAsync(Strings.PleaseWaitPurchaseLoading, Strings.RadiologyPodcast, Strings.CloseButtonText, Strings.ButtonLoad);

            if (!ok)
                return;

            TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.Submitted);

            var billing = CrossInAppBilling.Current;

            try
            {
                if (!await billing.ConnectAsync()) throw new Exception("Unable to connect");

                await ShowLoadingIndicatorAsync();

                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription, Preferences.Get(AppConstants.CurrentUserEmail, null!));

                if ((purchase?.Id ?? string.Empty) == _transactionId)
                {
                    billing.InTestingMode = false;
                    if (AppConstants.SUBSCRIPTION_PRODUCT_IDS.Contains(purchase!.ProductId) && purchase!.State == PurchaseState.Purchased)
                    {
                        var currentSubscription = (await billing.GetPurchasesAsync(ItemType.Subscription, AppConstants.SUBSCRIPTION_PRODUCT_IDS))
                                                   .Where(p => p.State == PurchaseState.Purchased && AppConstants.SUBSCRIPTION_PRODUCT_IDS.Contains(p.ProductId))
                                                   .OrderByDescending(p => p.TransactionDateUtc)
                                                   .First();

                        await SyncSubscription(currentSubscription);
                    }
                    else
                    {
                        TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.PurchaseUnverified);

                        await ShowPopupAsync(new FailedPopup());
                    }
                }
                else if (!string.IsNullOrEmpty(purchase?.Id))
                {
                    TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.PurchaseUnverified);

                    await ShowPopupAsync(new FailedPopup());
                }
                else
                {
                    TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.PurchaseUnverified);

                    await ShowPopupAsync(new MessagePopup()
                    {
                        ImageIcon = "error",
                        MessageText = Strings.PurchaseAlreadyProcessed
                    }, MessageOptions.Default);
                }
            }
            catch (Exception ex)
            {
                await DialogService.ShowAlertAsync(ex.Message, AppConstants.AppVersion, Strings.CloseButtonText);

                await ShowPopupAsync(new FailedPopup()
                {
                    MessageText = ex.Message,
                });
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        async Task<bool> SyncSubscription(InAppBillingPurchase subscription)
        {
            var popup = new SyncPopup() { ViewModel = { IsSyncing = true } };
            void Action(IPopupNavigationResult result)
            {
                var success = result.Parameters.GetValue<bool>(IsSyncedSuccesParam);
                var cancel = result.Parameters.GetValue<bool>(AppConstants.CancelOperationParam);

                if (cancel)
                    _authenticationService.Cancel();
                else if (success)
                {
                    TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.SyntchronizationSuccess);

                    RefreshValidateSubcriptionAction.Invoke();
                    ShowSuccessAlert(false).FireAndForgetSafeAsync();
                }
                else
                {
                    TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.SyntchronizationFailed);
                    DialogService.ShowAlertAsync(Strings.Subscription_InvalidUser_Message, AppConstants.AppVersion, Strings.Subscription_InvalidUser_Dismiss).FireAndForgetSafeAsync();
                }
            }

            await ShowPopupAsync(popup, onClosed: Action).ContinueWith((t) =>
            {
                var dialogResult = t.Result;

                int statusCode = dialogResult.Parameters.GetValue<int>(IdentityConstants.StatusCodeParam);

                bool success = dialogResult.Parameters.ContainsKey(IsSyncedSuccesParam) && dialogResult.Parameters.GetValue<bool>(IsSyncedSuccesParam);
                bool cancel = dialogResult.Parameters.GetValue<bool>(AppConstants.CancelOperationParam);

                if (!success && !cancel && statusCode == (int)HttpStatusCode.OK)
                    DialogService.ShowAlertAsync(Strings.Subscription_InvalidUser_Message, AppConstants.AppVersion, Strings.Subscription_InvalidUser_Dismiss).FireAndForgetSafeAsync();

                return success;
            });

            return true;
        }

        async Task ShowSuccessAlert(bool logout)
        {
            // subscription recently validated...
            var popup = new SyncSuccessPopup() { ViewModel = { Expires = Strings.Subscribed_Date + CalendarService.EndOfSubscription.Date.ToString(AppConstants.TIMESTAMP_FORMAT) } };

            var paramerters = new DialogParameters { {AppConstants.NavigateToApp, true } };

            var popupResult = await ShowPopupAsync(popup, paramerters, options: MessageOptions.Default);

            if (popupResult.Parameters.ContainsKey(AppConstants.NavigateToApp) && popupResult.Parameters.GetValue<bool>(AppConstants.NavigateToApp))
            {
                var hasshowSyncPage = Preferences.Get(AppConstants.HasShowSyncPage, false);

                if (!hasshowSyncPage)
                {
                    Preferences.Set(AppConstants.HasShowSyncPage, true);

                    await NavigationService.NavigateAsync($"{AppConstants.SynchronizationPage}",
                                                          new NavigationParameters { { AppConstants.ShowIncludeContentParam, logout } },
                                                          useModalNavigation: false, true);
                }
                else
                {
                    await NavigationService.NavigateAsync($"/{nameof(MainPage)}/{nameof(MainNavigationPage)}/{AppConstants.ProfilePage}");

                    if (logout)
                        SwitchToSyncPageAction?.Invoke();
                }
            }
        }

        public virtual void GoBack()
        {
            NavigationService.GoBackAsync();
        }
    }
}
