/*
 * Runs a subscription screen whose generated commands buy a monthly or yearly store subscription,
 * restore the newest purchased one, open login or sync dialogs, or log out. Each successful
 * purchase or restore ends in SyncSubscription, which stores the subscription in secure storage
 * and, for a logged-in user, tries to link the store transaction to the account. OnAppearing
 * derives the bound flags from connectivity and the stored login and subscription state.
 * RefreshValidateSubcriptionAction is invoked directly after login, logout and every sync, so the
 * owner must assign it before those commands can run.
 */
using CommunityToolkit.Mvvm.Input;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.Models;
using pridelix.Resources;
using pridelix.Resources.Themes;
using pridelix.ViewModels.Dialogs;
using pridelix.Views;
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
using Prism.Services.Dialogs;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Helpers.Settings;
using pridelix.IoC;

namespace pridelix.ViewModels.Base
{
    public partial class BaseSubscriptionViewModel : BaseViewModel
    {
        public const string IsLoginSuccessParam = "IsLoginSuccess";
        public const string IsSyncedSuccesParam = "IsSyncedSucces";

        private readonly ISecureStorageService SecureStorageService;
        private readonly IAuthenticationService _authenticationService;

        private string _transactionId = String.Empty;

        /// <summary>
        /// The toolkit source generator turns each field into a public property that raises change
        /// notification, such as ShowSyncButton, and OnAppearing sets every one of them.
        /// </summary>
        [ObservableProperty] private bool _showSyncButton;
        [ObservableProperty] private bool _isSubscriptionValid;
        [ObservableProperty] private string _loggedMessage;
        [ObservableProperty] private bool _showLogoutButton;
        [ObservableProperty] private bool _isTrialExpired;

        /// <summary>
        /// The getter is private, so outside code can only assign the callback; this class invokes
        /// it so the owning screen can re-read the subscription state once that state has changed.
        /// </summary>
        public Action RefreshValidateSubcriptionAction { private get; set; }
        public bool ShowNavigateBack { set; private get; }

        #region commands

        /// <summary>
        /// RelayCommand generates a bindable MonthlySubcriptionCommand that wraps this
        /// Task-returning method; the other command methods below get the same treatment.
        /// </summary>
        [RelayCommand]
        async Task MonthlySubcription()
        {
            // The store product id comes from AppSettings; the yearly command differs only in the
            // id it passes.
            await SubscribeToProduct(AppSettings.MonthlyId);
        }

        [RelayCommand]
        async Task YearlySubcription()
        {
            await SubscribeToProduct(AppSettings.YearId);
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

            var subscriptions = await billing.GetPurchasesAsync(ItemType.Subscription);

            // A null list from the store and a list with no Purchased entry are both treated as
            // nothing to restore, because the null-coalescing true covers the null case.
            if (subscriptions?.All(p => p.State != PurchaseState.Purchased) ?? true)
            {
                await ShowPopupAsync(new FailedPopup());
                return;
            }

            // Among purchased entries whose product id is one of the subscription ids, the one
            // with the latest TransactionDateUtc wins; for example, a yearly plan bought after a
            // monthly one is the one that gets restored.
            var currentSubscription = subscriptions!.Where(p => p.State == PurchaseState.Purchased && SubscriptionProductIds.Contains(p.ProductId))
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

            var navigationResult = await NavigationService.NavigateAsync(NavigationRoutes.LoginDialog);

            // The refresh runs only when navigation to the login dialog reports success with no
            // exception, so a failed navigation leaves the flags unchanged.
            if (navigationResult!.Success &&
               navigationResult.Exception == null)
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

            // An empty transaction id opens the sync dialog with no store purchase attached,
            // unlike the failure path in SyncSubscription, which passes the purchase id.
            await NavigationService.NavigateAsync(NavigationRoutes.SyncWithWebDialog, new NavigationParameters { { SyncWithWebDialogViewModel.TransactionIdParam, string.Empty } });
        }

        [RelayCommand]
        async Task Logout()
        {
            TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Tap, AnalyticsConstants.EventLabel.LogoutNoted);

            var hasInternet = CheckConnectivity();

            if (!hasInternet)
            {
                await DialogService.ShowAlertAsync(Strings.NoConnectionMessage, Strings.ConnectionTitle, Strings.CloseButtonText);
                return;
            }

            // The confirm button's choice yields true; any other choice leaves the stored
            // credentials in place.
            bool result = await DialogService.ShowConfirmAsync(Strings.Alert_LogoutMessage, Strings.Alert_Logout, "Cancel", Strings.AlertOK);

            if (result)
            {
                        TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Submit, AnalyticsConstants.EventLabel.LogoutSubmit);

                        // Inside this method the name resolves to the local function below, not to
                        // the Logout command method, so this call does not recurse.
                        Logout();
            }

            // Clears only the login flag and the credentials; the stored subscription fields stay
            // as they were, so the next OnAppearing shows the logged-out state.
            void Logout()
            {
                TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.LogoutSuccess);

                SecureStorageService.IsLoggedIn = false;
                SecureStorageService.Username = string.Empty;
                SecureStorageService.Password = string.Empty;

                TrackEvent(AnalyticsConstants.EventName.logout, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.ProfileLogoutConfirmClick);

                RefreshValidateSubcriptionAction.Invoke();
            }
        }
        #endregion

        /// <summary>
        /// Both values are added before base.Initialize so that the base class can read them; the
        /// cast requires the theme resource to exist and to be a Color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(INavigationParameters parameters)
        {
            parameters.Add(Parameters.StatusBarColor, Theme.OffWhiteApplicationBackgroundColor);
            parameters.Add(Parameters.PageBackgroundColorKey, (Color)Application.Current.Resources[Theme.OffWhiteApplicationBackgroundColor]);

            base.Initialize(parameters);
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

            var isLoggedIn = SecureStorageService.IsLoggedIn;
            var isSubscriptionValid = SecureStorageService.HasValidSubscription;

            // The sync button needs all three conditions at once: connectivity, a login and a
            // stored valid subscription.
            ShowSyncButton = hasInternet && isLoggedIn && isSubscriptionValid;

            // Because && short-circuits, the trial check is awaited only when no valid
            // subscription is stored; a valid subscription always gives IsTrialExpired false.
            IsTrialExpired = !isSubscriptionValid && await SubscriptionService.ValidateExpiredTrial();

            {
                var title = isLoggedIn ? SecureStorageService.Username : Strings.ErrorTitle;

                // When the user is logged out, the sync and logout buttons are hidden and
                // LoggedMessage shows the unknown-identity error in place of a username.
                if (!isLoggedIn)
                {
                    var error = Strings.UnknownIdentityError;

                    ShowSyncButton = false;
                    IsSubscriptionValid = false;
                    LoggedMessage = title = error;
                    ShowLogoutButton = false;
                }
                else
                {
                    LoggedMessage = title;
                    ShowLogoutButton = true;
                }
            }

            // Set last with the same three conditions as ShowSyncButton, so a stored valid
            // subscription still yields false while the device is offline.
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

            // Declining the prompt returns before the store connection is opened, so nothing needs
            // to be disconnected.
            var ok = await DialogService.ShowConfirmAsync(Strings.PleaseWaitPurchaseLoading, Strings.AppTitle, Strings.CloseButtonText, Strings.ButtonLoad);

            if (!ok)
                return;

            TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.Submitted);

            var billing = CrossInAppBilling.Current;

            try
            {
                // A failed connection becomes an exception so that the catch block reports it and
                // the finally block still disconnects.
                if (!await billing.ConnectAsync()) throw new Exception("Unable to connect");

                await ShowLoadingIndicatorAsync();

                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription, SecureStorageService.Username);

                // There are three outcomes: Purchased leads to a sync, a non-Purchased result with
                // an id shows the failed popup, and a null purchase or an empty id shows the
                // already-processed message.
                if (purchase?.State == PurchaseState.Purchased)
                {
                    billing.InTestingMode = false;
                    if (SubscriptionProductIds.Contains(purchase!.ProductId) && purchase!.State == PurchaseState.Purchased)
                    {
                        // Instead of syncing the returned purchase object, the store is queried
                        // again and the newest purchased subscription is synced, which is the same
                        // selection RestoreSubcription makes.
                        var currentSubscription = (await billing.GetPurchasesAsync(ItemType.Subscription))
                                                   .Where(p => p.State == PurchaseState.Purchased && SubscriptionProductIds.Contains(p.ProductId))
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
                    });
                }
            }
            catch (Exception ex)
            {
                // An exception produces an alert followed by a failed popup, and both show the
                // exception message.
                await DialogService.ShowAlertAsync(ex.Message, Strings.AppTitle, Strings.CloseButtonText);

                await ShowPopupAsync(new FailedPopup()
                {
                    MessageText = ex.Message,
                });
            }
            finally
            {
                // This runs on every path once the try has started, including the early failure of
                // ConnectAsync.
                await billing.DisconnectAsync();
            }
        }

        async Task<bool> SyncSubscription(InAppBillingPurchase subscription)
        {
            // The store reports the subscription purchased: it is recorded, then linked to the web account.
            SecureStorageService.HasValidSubscription = true;
            SecureStorageService.SubscriptionId = subscription.ProductId;
            SecureStorageService.ValidateSubscriptionDate = DateTime.UtcNow;

            (bool success, string message) = SecureStorageService.IsLoggedIn
                ? await _authenticationService.TryLoginByTransactionIdAsync(SecureStorageService.Username, SecureStorageService.Password, subscription.Id)
                : (false, null);
            // A logged-out user skips the server call and gets (false, null), so the failure
            // branch opens the sync dialog carrying the store transaction id; SubscriptionSynced
            // records only whether the account link succeeded.
            SecureStorageService.SubscriptionSynced = success;

            // The refresh is invoked before the success alert or the sync dialog appears, so the
            // underlying screen shows the updated state first.
            RefreshValidateSubcriptionAction.Invoke();
            if (success)
            {
                TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.SyntchronizationSuccess);
                await ShowSuccessAlert(false);
            }
            else
            {
                TrackEvent(AnalyticsConstants.EventName.Subscriptions, AnalyticsConstants.Action.Click, AnalyticsConstants.EventLabel.SyntchronizationFailed);
                // Passing subscription.Id lets the sync dialog retry the link with this store
                // transaction.
                await NavigationService.NavigateAsync(NavigationRoutes.SyncWithWebDialog, new NavigationParameters { { SyncWithWebDialogViewModel.TransactionIdParam, subscription.Id } });
            }

            return success;
        }

        /// <summary>
        /// Shows the same alert for both command and sync callers, whatever value the flag has.
        /// </summary>
        async Task ShowSuccessAlert(bool logout)
        {
            // subscription recently validated...
            await DialogService.ShowAlertAsync(Strings.Subscribed_Date, Strings.AppTitle, Strings.AlertOK);
        }

        public virtual void GoBack()
        {
            // The returned task is not awaited, so GoBack returns before the back navigation
            // completes.
            NavigationService.GoBackAsync();
        }
    }
}
