/*
 * Backs the update-app dialog with two commands: one opens the app's store listing in the system
 * browser, and the other pops the dialog off the navigation stack. Both commands are built once in
 * the constructor and only exposed through getters for binding.
 */
using Prism.Mvvm;
using Prism.Navigation;
using System.Windows.Input;
using pridelix.ViewModels.Base;
using pridelix.Interfaces.Platform;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Dialogs
{
    public class UpdateAppViewModel : BaseViewModel
    {
        #region FIELDS AND PROPERTIES

        #region COMMANDS

        private readonly ICommand _updateAppCommand;
        public ICommand UpdateAppCommand { get => _updateAppCommand; }

        private readonly ICommand _closeDialogCommand;
        public ICommand CloseDialogCommand { get => _closeDialogCommand; }

        #endregion
        
        #endregion

        #region METHODS

        public UpdateAppViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            // Command wraps async void handlers, so control returns to the view before the browser
            // opens or navigation completes.
            _updateAppCommand = new Command(InvokedUpdateAppCommand);
            _closeDialogCommand = new Command(InvokedCloseDialogCommand);
        }

        private async void InvokedUpdateAppCommand()
        {
            // Browser.OpenAsync hands the fixed store address to the platform browser; nothing
            // here closes the dialog, so it remains until the close command runs.
            await Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.evtara.pridelix&hl=en_US");
        }

        private async void InvokedCloseDialogCommand()
        {
            await NavigationService.GoBackAsync();
        }
        #endregion
    }
}
