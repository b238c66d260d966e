using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Dependencies;
using pridelix.Models.NavParameters.Subscription;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class NoSubscriptionDialogViewModel : BaseViewModel
    {
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task Subscribe()
        {
            var nav = await NavigationService.NavigateAsync(nameof(SubscriptionView));
            if (!nav.Success)
                Log(nav.Exception);
        }
        
        [RelayCommand]
        private async Task Login()
        {
            var navParameter = new NavigationParameters
                { {SyncWithWebDialogViewModel.TransactionIdParam, string.Empty} };
            
            var nav = await NavigationService.NavigateAsync(nameof(SyncWithWebDialogView), navParameter);
            if (!nav.Success)
                Log(nav.Exception);
        }

        #endregion
    }
}
