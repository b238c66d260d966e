/*
 * Signs a user in with the email and password typed into the dialog. Email and Password are bound
 * fields, and LoginAsyncCommand passes them to the authentication service. On success it stores
 * the credentials and a logged-in flag in secure storage, then replaces the whole navigation stack
 * with the dashboard. On failure it shows the service's message in an alert and leaves the dialog
 * open with the entered values.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;
using pridelix.ViewModels.Base;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Dialogs
{
    public class LoginDialogViewModel : BaseViewModel
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ISecureStorageService _secureStorageService;

        private string _email;
        private string _password;

        public LoginDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService,
            IAuthenticationService authenticationService, ISecureStorageService secureStorageService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            _authenticationService = authenticationService;
            _secureStorageService = secureStorageService;
            // Execute returns at the first await inside LoginAsync, so the view does not wait for
            // the login to finish; the command parameter reaches LoginAsync but is not used there.
            LoginAsyncCommand = new Command(async parameter => await LoginAsync(parameter));
        }

        public ICommand LoginAsyncCommand { get; }
        public ICommand ForgotPasswordCommand { get; }
        
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }
        
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private async Task LoginAsync(object parameter)
        {
            // Reads the backing fields, so the values are whatever the bindings last set; message
            // is only used on the failure branch.
            var (success, message) = await _authenticationService.TryLoginAsync(_email, _password);
            if (success)
            {
                // The logged-in user is recorded; the subscription screens read it when they appear.
                _secureStorageService.Username = _email;
                _secureStorageService.Password = _password;
                _secureStorageService.IsLoggedIn = true;

                // The leading slash makes this an absolute route: the stack is rebuilt as
                // NavigationPage then DashboardPage, which also removes this dialog.
                var nav = await NavigationService.NavigateAsync("/" + NavigationRoutes.NavigationPage + "/" + NavigationRoutes.DashboardPage);
                if(!nav.Success) LogException(nav.Exception);
            }
            else
            {
                await DialogService.ShowAlertAsync(message, Resources.AppResources.ErrorDefaultLbl);
            }
        }
    }
}
