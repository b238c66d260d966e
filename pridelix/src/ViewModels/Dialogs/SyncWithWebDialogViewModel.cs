/*
 * Links a web account to the app. The user enters an email and password, and the authentication
 * service logs in with them together with a transaction id received on navigation. On success it
 * marks the subscription as synced in secure storage and steps back one page. CreateAccount
 * instead forwards the same transaction id to the subscription page.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class SyncWithWebDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared parameter key: NoSubscriptionDialogViewModel sends it, Initialize reads it, and
        /// CreateAccount passes it on.
        /// </summary>
        public const string TransactionIdParam = "TransactionId";

        private ISecureStorageService _secureStorageService;
        private IAuthenticationService _authenticationService;

        private string _transactionId;

        public SyncWithWebDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService,
            ISecureStorageService secureStorageService, IAuthenticationService authenticationService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            _secureStorageService = secureStorageService;
            _authenticationService = authenticationService;
        }
        
        #region ------------------ Properties ------------------
        
        /// <summary>
        /// The ObservableProperty attribute generates the bound Email and Password properties from
        /// these fields, which SyncWithWeb reads.
        /// </summary>
        [ObservableProperty] private string _email;
        [ObservableProperty] private string _password;
        
        #endregion
        #region ------------------ Overrides ` Lifecycle -----------------

        public override void Initialize(INavigationParameters parameters)
        {
            // See if the user transitioned to a web account purchase so a transactionId can be obtained
            if (parameters.TryGetValue(TransactionIdParam, out string transactionId))
                _transactionId = transactionId;
        }


        #endregion
        
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task SyncWithWeb()
        {
            var (success, message) =
                await _authenticationService.TryLoginByTransactionIdAsync(Email, Password, _transactionId);

            // The message is shown whenever it is non-empty, on success as well as on failure,
            // before the success check decides whether to continue.
            if (!string.IsNullOrEmpty(message))
                await DialogService.ShowAlertAsync(message, title: "");

            if (!success)
                return;

            // Set after a successful login and before navigating, so the flag stays set even if
            // the navigation below fails.
            _secureStorageService.SubscriptionSynced = true;

            // The relative "../" route removes this dialog from the stack, one step back.
            var nav = await NavigationService.NavigateAsync($"../");
            if (!nav.Success)
                LogException(nav.Exception);
        }

        [RelayCommand]
        private async Task CreateAccount()
        {
            var navParameters = new NavigationParameters { { TransactionIdParam, _transactionId } };

            var nav = await NavigationService.NavigateAsync(NavigationRoutes.SubscriptionPage, navParameters);
            if (!nav.Success)
                LogException(nav.Exception);
        }

        #endregion
    }
}
