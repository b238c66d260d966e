/*
 * Subscription dialog built on the shared subscription view model, whose purchase logic and
 * services come from the base class. It changes only how the dialog is left: both back overrides
 * and the close command pop this page. A further command opens the more-info dialog on top.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.IoC;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class SubscriptionViewModel : BaseSubscriptionViewModel
    {
        public ICommand CloseDialogCommand { get; }

        public SubscriptionViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService,
            IAuthenticationService authenticationService, ISubscriptionService subscriptionService)
            : base(navigationService, pageDialogService, dialogService, analyticsService, secureStorageService, authenticationService, subscriptionService)
        {
            // A plain Xamarin.Forms Command, separate from the generated ShowMoreInfoCommand; it
            // calls the async void handler and does not wait for it.
            CloseDialogCommand = new Command(InvokedCloseDialogCommand);
        }

        #region ------------------ Overrides ` Lifecycle -----------------

        /// <summary>
        /// async void because the overridden base member returns void, so callers cannot await the
        /// navigation.
        /// </summary>
        public override async void InvokedGoBackCommand()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                    LogException(nav.Exception);
        }

        /// <summary>
        /// The same single GoBackAsync as InvokedGoBackCommand, replacing whatever the base GoBack
        /// does.
        /// </summary>
        public override async void GoBack()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                    LogException(nav.Exception);
        }

        #endregion

        #region ------------------ Event Invokers ------------------

        private async void InvokedCloseDialogCommand()
        {
            await NavigationService.GoBackAsync();
        }
        
        #endregion
        
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task ShowMoreInfo()
        {
            // Pushed relative to this dialog, and MoreInfoDialogViewModel closes with GoBackAsync,
            // so closing it returns here.
            var nav = await NavigationService.NavigateAsync(NavigationRoutes.MoreInfoDialog);
            if (!nav.Success)
                LogException(nav.Exception);
        }
        
        #endregion
    }
}
