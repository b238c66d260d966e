/*
 * Backs the welcome dialog: one command moves on to the settings page, and the back command
 * inherited from BaseViewModel is overridden to return through the navigation service. The command
 * is built once in the constructor and exposed read-only for binding.
 */
using Plugin.InAppBilling;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using Prism.Services;
using Xamarin.Forms;
using pridelix.ViewModels.Base;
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

        public WelcomeViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            // In Prism relative navigation the "../" prefix removes the current page before
            // pushing the settings page, so going back from settings skips this welcome dialog.
            _goToSettingsPageCommand = new Command(async () => await NavigationService.NavigateAsync("../" + NavigationRoutes.SettingsPage));
        }

        /// <summary>
        /// async void matches the overridden signature, so callers cannot await the navigation or
        /// observe its result.
        /// </summary>
        public override async void InvokedGoBackCommand()
        {
            await NavigationService.GoBackAsync();
        }

        #endregion
    }
}
