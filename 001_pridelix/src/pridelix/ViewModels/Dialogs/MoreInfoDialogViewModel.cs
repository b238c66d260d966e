using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Commands;
using Prism.Navigation;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class MoreInfoDialogViewModel : BaseViewModel
    {
        #region ------------------ Overrides ` Lifecycle -----------------

        public override void Initialize(INavigationParameters parameters)
        {
        }

        #endregion
        #region ------------------ Commands ------------------

        [RelayCommand]
        private async Task CloseDialog()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                Log(nav.Exception);
        }
        
        #endregion
    }
}
