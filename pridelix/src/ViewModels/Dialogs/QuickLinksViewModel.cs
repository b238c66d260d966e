/*
 * Shows a titled list of quick links passed in through navigation parameters, and sends a tapped
 * link either to a poll or to a web page. Initialize reads the title and the collection, while the
 * tap command delegates to the static OpenQuickLinkAsync and logs a failed navigation.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using pridelix.Enums;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.DTOs.NavigationParams;
using pridelix.Interfaces.Platform;
using pridelix.IoC;
using pridelix.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using System;
using System.Threading.Tasks;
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

        public QuickLinksViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            // AsyncCommand types the command parameter as PollDropdownModel, which is passed
            // straight to OpenQuickLinkAsync.
            GoToQuickLinkDetailsCommand = new AsyncCommand<PollDropdownModel>(
                async (quickLink) =>
                {
                    var nav = await OpenQuickLinkAsync(NavigationService, quickLink);

                    if (!nav.Success)
                        LogException(nav.Exception);
                });
        }

        // A quick link with a race id opens the race's poll details, else its URL in the web view (also the Polls tab's top races).
        public static Task<INavigationResult> OpenQuickLinkAsync(INavigationService navigationService, PollDropdownModel quickLink)
        {
            // Id decides the route. Example: Id "42" parses, so PollId = 42 goes to
            // PollsDetailsPage; Id "abc" or null fails TryParse, so the link's Url goes to
            // WebviewPage. quickLink itself must be non-null, since Id is read without a check.
            var hasRace = int.TryParse(quickLink.Id, out var raceId);
            var navParameters = new NavigationParameters
            {
                { hasRace ? NavigationParameterKeys.PollId : NavigationParameterKeys.Url, hasRace ? (object)raceId : quickLink.Url }
            };
            return navigationService.NavigateAsync(hasRace ? NavigationRoutes.PollsDetailsPage : NavigationRoutes.WebviewPage, navParameters);
        }

        #region ------------------ Overrides / Lifecycle -----------------

        public override void Initialize(INavigationParameters parameters)
        {
            Title = parameters.GetValue<string>(NavigationParameterKeys.PageTitle);
            QuickLinks = parameters.GetValue<ObservableRangeCollection<PollDropdownModel>>(NavigationParameterKeys.QuickLinks);
        }

        #endregion
        
        #region ------------- Commands -------------
        public ICommand GoToQuickLinkDetailsCommand
        {
            get => _goToQuickLinkDetailsCommand;
            // Private setter: the command is assigned once, in the constructor.
            private set => SetProperty(ref _goToQuickLinkDetailsCommand, value);
        }

        #endregion

        #region ------------- Properties -------------

        public ObservableRangeCollection<PollDropdownModel> QuickLinks
        {
            get => _quickLinks;
            // Notifies only when a different collection instance is assigned; items added to the
            // same collection notify through the collection itself.
            set => SetProperty(ref _quickLinks, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public double DialogHeight
        {
            set => SetProperty(ref _dialogHeight, value);
        }

        #endregion
    }
}
