/*
 * Offers two ways out of a no-subscription prompt: subscribing opens the subscription page, and
 * logging in opens the sync-with-web dialog. Both run as generated relay commands and log a failed
 * navigation instead of showing it to the user.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class NoSubscriptionDialogViewModel : BaseViewModel
    {
        public NoSubscriptionDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
        }

        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task Subscribe()
        {
            // Relative route, so the subscription page is pushed on top of the current page rather
            // than replacing the stack.
            var nav = await NavigationService.NavigateAsync(NavigationRoutes.SubscriptionPage);
            if (!nav.Success)
                LogException(nav.Exception);
        }
        
        [RelayCommand]
        private async Task Login()
        {
            // Supplies the transaction id key that the sync dialog's Initialize copies into its
            // field, which that dialog later hands to its login call and to account creation.
            var navParameter = new NavigationParameters
                { {SyncWithWebDialogViewModel.TransactionIdParam, string.Empty} };
            
            var nav = await NavigationService.NavigateAsync(NavigationRoutes.SyncWithWebDialog, navParameter);
            if (!nav.Success)
                LogException(nav.Exception);
        }

        #endregion
    }
}
