using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Resources.Strings;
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

        public ICommand LoginAsyncCommand { get; }
        public ICommand ForgotPasswordCommand { get; }
        
        public string Email
        {
            set => SetProperty(ref _email, value);
        }
        
        public string Password
        {
            set => SetProperty(ref _password, value);
        }

        private async Task LoginAsync(object parameter)
        {
            var (success, message) = await _authenticationService.LogInAsync(_email, _password);
            if (success)
            {
                var nav = await NavigationService.NavigateAsync("app:///DALDEFENNavigationPage/HomePage");
                if(!nav.Success) Log(nav.Exception);
            }
            else
            {
                await DialogService.ShowAlertAsync(message, AppResources.ErrorDefaultLbl);
            }
        }
    }
}
