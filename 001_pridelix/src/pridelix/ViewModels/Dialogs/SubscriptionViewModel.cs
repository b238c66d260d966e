using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Prism.Commands;
using Prism.Navigation;
using pridelix.Models.NavParameters.Application;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class SubscriptionViewModel : BaseSubscriptionViewModel
    {
        public ICommand CloseDialogCommand { get; }

        #region ------------------ Overrides ` Lifecycle -----------------

        public override async void InvokedGoBackCommand()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                    Log(nav.Exception);
        }

        public override async void GoBack()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                    Log(nav.Exception);
        }

        #endregion

        #region ------------------ Event Invokers ------------------

        private async void InvokedCloseDialogCommand()
        {
        }
        
        #endregion
        
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task ShowMoreInfo()
        {
            var nav = await NavigationService.NavigateAsync(nameof(MoreInfoDialogView));
            if (!nav.Success)
                Log(nav.Exception);
        }
        
        #endregion
    }
}
