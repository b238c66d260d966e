using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Dependencies;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class SyncWithWebDialogViewModel : BaseViewModel
    {
        public const string TransactionIdParam = "TransactionId";

        private ISecureStorageService _secureStorageService;
        private IAuthenticationService _authenticationService;

        private string _transactionId;
        
        #region ------------------ Properties ------------------
        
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
            if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
                return;

            var (success, message) =
                await _authenticationService.LogInAsyncMobileUpgrade(Email, Password, true, _transactionId);

            if (!string.IsNullOrEmpty(message))
                await DialogService.ShowAlertAsync(message, title: "");

            if (!success)
                return;

            var nav = await NavigationService.NavigateAsync($"../");
            if (!nav.Success)
                Log(nav.Exception);
        }

        [RelayCommand]
        private async Task CreateAccount()
        {
            var navParameters = new NavigationParameters { { TransactionIdParam, _transactionId } };

            var nav = await NavigationService.NavigateAsync(nameof(SubscriptionView), navParameters);
            if (!nav.Success)
                Log(nav.Exception);
        }

        #endregion
    }
}
