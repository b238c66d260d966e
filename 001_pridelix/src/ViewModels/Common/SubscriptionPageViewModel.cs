using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.ViewModels.Base;
using pridelix.Views;
using pridelix.Views.Subscription;

namespace pridelix.ViewModels.Common
{
    public partial class SubscriptionPageViewModel : BaseSubscriptionViewModel
    {
        #region Properties

        [RelayCommand]
        private async Task ShowMoreInfo ()
        {
            await NavigationService.NavigateAsync(nameof(SubscriptionPage));
        }
        #endregion
    }
}
