/*
 * Backs an informational dialog whose only action closes it by going back one step in navigation,
 * logging the exception when that fails.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using Prism.Navigation;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Dialogs
{
    public partial class MoreInfoDialogViewModel : BaseViewModel
    {
        public MoreInfoDialogViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
        }

        #region ------------------ Overrides ` Lifecycle -----------------

        /// <summary>
        /// Empty override: no navigation parameters are read, and the base implementation is not
        /// called.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
        }

        #endregion
        #region ------------------ Commands ------------------

        /// <summary>
        /// The RelayCommand attribute generates CloseDialogCommand for the view to bind, which is
        /// why the class is partial.
        /// </summary>
        [RelayCommand]
        private async Task CloseDialog()
        {
            var nav = await NavigationService.GoBackAsync();
            if (!nav.Success)
                LogException(nav.Exception);
        }
        
        #endregion
    }
}
