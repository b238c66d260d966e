using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Prism.Commands;
using Prism.Navigation;
using pridelix.Enums;
using pridelix.Models.NavParameters.Poll;
using pridelix.Models.NavParameters.QuickLinks;
using pridelix.Models.Querying;
using pridelix.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using System;
using pridelix.Models.Polls;

namespace pridelix.ViewModels.Dialogs
{
    public class QuickLinksViewModel : BaseViewModel
    {

        #region ------------- Fields -------------

        private ObservableRangeCollection<PollDropdownModel> _quickLinks;

        private string _title;
        private double _dialogHeight;

        private ICommand _goToQuickLinkDetailsCommand;

        #endregion

        public QuickLinksViewModel()
        {
            GoToQuickLinkDetailsCommand = new AsyncCommand<PollDropdownModel>(
                async (quickLink) =>
                {
                    var navParameters = new NavigationParameters
                    {
                        {QuickLinkPageParameters.QuickLinkModel, quickLink}
                    };

                    var nav = await NavigationService.NavigateAsync("DialogNavigationPage/QuickLinksView/QuickLinkPage",
                        navParameters);

                    if (!nav.Success)
                        Log(nav.Exception);
                });
        }

        #region ------------------ Overrides / Lifecycle -----------------

        public override void Initialize(INavigationParameters parameters)
        {
        }

        #endregion
        
        #region ------------- Commands -------------
        public ICommand GoToQuickLinkDetailsCommand
        {
            get => _goToQuickLinkDetailsCommand;
            private set => SetProperty(ref _goToQuickLinkDetailsCommand, value);
        }

        #endregion

        #region ------------- Properties -------------

        public ObservableRangeCollection<PollDropdownModel> QuickLinks
        {
            set => SetProperty(ref _quickLinks, value);
        }

        public string Title
        {
            set => SetProperty(ref _title, value);
        }

        public double DialogHeight
        {
            set => SetProperty(ref _dialogHeight, value);
        }

        #endregion
    }
}
