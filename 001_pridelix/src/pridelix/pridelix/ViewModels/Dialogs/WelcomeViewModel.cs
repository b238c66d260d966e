using Essential.Interfaces.Logging;
using Plugin.InAppBilling;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using pridelix.Models.DB;
using pridelix.ViewModels.Base;
using pridelix.ViewModels.Popups.Loading;
using Xamarin.Essentials;


namespace pridelix.ViewModels.Dialogs
    
{
    public class WelcomeViewModel : BaseViewModel
    {
        #region FIELDS AND PROPERTIES

        #region COMMANDS

        private readonly ICommand _goToSettingsPageCommand;
        public ICommand GoToSettingsPageCommand { get => _goToSettingsPageCommand; }

        #endregion

        #endregion

        #region METHODS

        public override async void InvokedGoBackCommand()
        {
            await NavigationService.NavigateAsync("BaseNavigationPage/ApplicationPage/DashboardPage");
        }

        #endregion
    }
}
