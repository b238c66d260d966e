using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using Prism.Services.Dialogs;
using pridelix.ViewModels.Base;
using Xamarin.Essentials;

namespace pridelix.ViewModels.Dialogs
{
    public partial class RateAppDialogViewModel : BaseViewModel
    {
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task ShowRateDialog()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
            {
                Log(nav.Exception);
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
                Log(nav.Exception);
                return;
            }
            
            // Open Contact page
            var nav2 = await NavigationService.NavigateAsync( "app:///DALDEFENNavigationPage/HomePage/ContactPage");
            if (!nav2.Success)
                Log(nav2.Exception);
        }

        #endregion
    }
}
