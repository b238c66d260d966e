/*
 * Handles the two answers to a rate-the-app prompt. Each command first closes the dialog by going
 * back, and if that fails it logs the exception and stops. Only after the dialog has closed does
 * it request a store review or push the contact page.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using Prism.Services.Dialogs;
using pridelix.ViewModels.Base;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using Prism.Services;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Dialogs
{
    public partial class RateAppDialogViewModel : BaseViewModel
    {
        public RateAppDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
        }

        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task ShowRateDialog()
        {
            // The review request is made only once this dialog has closed successfully.
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
            {
                LogException(nav.Exception);
                return;
            }

            // Display the review dialog
            await Plugin.StoreReview.CrossStoreReview.Current.RequestReview(true);
        }
        
        [RelayCommand]
        private async Task NavigateToContactPage()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
            {
                LogException(nav.Exception);
                return;
            }
            
            // Open Contact page
            var nav2 = await NavigationService.NavigateAsync(NavigationRoutes.ContactPage);
            if (!nav2.Success)
                LogException(nav2.Exception);
        }

        #endregion
    }
}
