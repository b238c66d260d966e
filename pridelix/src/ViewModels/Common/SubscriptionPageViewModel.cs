/*
 * Serves as a base view model for subscription-aware pages. Its constructor only forwards its
 * seven services to BaseSubscriptionViewModel. It adds one async command that navigates to the
 * more-info dialog route.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.ViewModels.Base;
using pridelix.Views;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Authentication;
using pridelix.Interfaces.Services.Settings;
using pridelix.IoC;
using Prism.Services;
using Prism.Services.Dialogs;

namespace pridelix.ViewModels.Common
{
    public partial class SubscriptionPageViewModel : BaseSubscriptionViewModel
    {
        public SubscriptionPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ISecureStorageService secureStorageService,
            IAuthenticationService authenticationService, ISubscriptionService subscriptionService)
            : base(navigationService, pageDialogService, dialogService, analyticsService, secureStorageService, authenticationService, subscriptionService)
        {
        }

        #region Properties

        /// <summary>
        /// [RelayCommand] generates a ShowMoreInfoCommand property wrapping this async method, and
        /// views bind to that property.
        /// </summary>
        [RelayCommand]
        private async Task ShowMoreInfo ()
        {
            await NavigationService.NavigateAsync(NavigationRoutes.MoreInfoDialog);
        }
        #endregion
    }
}
