/*
 * Loads election polls, their under-titles and two quick-link lists of top races through
 * IPollsService, and exposes them to the polls page. OnAppearing, which RefreshPageCommand also
 * runs, fetches these in order and sets the race lists and titles. BuildPollsList then interleaves
 * section headers and polls into Polls, and change notices fire last. The _loading flag stops
 * loads from overlapping, while IsLoading drives the refresh indicator. Commands open a poll's
 * details by id, a web view by URL, the quick links dialog for either list, or one race directly
 * through QuickLinksViewModel.
 */
using Prism;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.DTOs.NavigationParams;
using pridelix.Constants;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Polls;
using pridelix.Models.Polls;
using pridelix.IoC;
using pridelix.ViewModels.Base;
using pridelix.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard
{
    public class PollsViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Source of every list and title this page shows; OnAppearing calls its three fetches one
        /// after another.
        /// </summary>
        private readonly IPollsService PollsService;
        private readonly ISecureStorageService SecureStorageService;
        #endregion

        #region Properties
        ICommand _goToPollDetailsCommand;
        public ICommand GoToPollDetailsCommand
        {
            get { return _goToPollDetailsCommand; }
            private set { _goToPollDetailsCommand = value; }
        }

        ICommand _refreshPageCommand;
        public ICommand RefreshPageCommand
        {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        ICommand _saveArticleCommand;

        public ICommand SaveArticleCommand
        {
            get { return _saveArticleCommand; }
            private set { _saveArticleCommand = value; }
        }

        ICommand _showQuicklinksDialogCommand;
        public ICommand ShowQuicklinksDialogCommand
        {
            get { return _showQuicklinksDialogCommand; }
            private set { _showQuicklinksDialogCommand = value; }
        }

        ICommand _selectedFirstQuickLinkCommand;
        public ICommand SelectedFirstQuickLinkCommand
        {
            get { return _selectedFirstQuickLinkCommand; }
            private set { _selectedFirstQuickLinkCommand = value; }
        }

        ICommand _selectedSecondQuickLinkCommand;
        public ICommand SelectedSecondQuickLinkCommand
        {
            get { return _selectedSecondQuickLinkCommand; }
            private set { _selectedSecondQuickLinkCommand = value; }
        }

        public ICommand GoToWebViewCommand { get; set; }
        /// <summary>
        /// The setter raises no change notice, so OnAppearing raises one for this list itself after
        /// replacing it.
        /// </summary>
        public ObservableRangeCollection<PollDropdownModel> TopSentateRaces
        {
            get { return _topSentateRaces; }
            set { _topSentateRaces = value; }
        }

        public ObservableRangeCollection<PollDropdownModel> TopGovernorRaces
        {
            get { return _topGovernorRaces; }
            set { _topGovernorRaces = value; }
        }

        /// <summary>
        /// Raises a change notice only when the text actually differs, so reloading the same titles
        /// causes no rebinding.
        /// </summary>
        public string QuickLinksTitle1
        {
            get { return _quickLinksTitle1; }
            set
            {
                if (_quickLinksTitle1 != value)
                {
                    _quickLinksTitle1 = value;
                    OnPropertyChanged(nameof(QuickLinksTitle1));
                }
            }
        }

        public string QuickLinksTitle2
        {
            get { return _quickLinksTitle2; }
            set
            {
                if (_quickLinksTitle2 != value)
                {
                    _quickLinksTitle2 = value;
                    OnPropertyChanged(nameof(QuickLinksTitle2));
                }
            }
        }

        /// <summary>
        /// Mixes header rows and poll rows in display order; like the race lists, its setter is
        /// silent and OnAppearing notifies.
        /// </summary>
        public ObservableRangeCollection<BasePollModel> Polls
        {
            get { return _polls; }
            set { _polls = value; }
        }

        /// <summary>
        /// Its order sets the order of the sections in Polls, one section per entry.
        /// </summary>
        public List<PollUnderTitleModel> UnderTitlesOptions
        {
            get { return _underTitlesOptions; }
            set { _underTitlesOptions = value; }
        }

        /// <summary>
        /// Null until the first load finishes; BuildPollsList filters it by each poll's Type.
        /// </summary>
        public List<PollModel> PollsList
        {
            get { return _pollsList; }
            set { _pollsList = value; }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        /// <summary>
        /// Backs the bound IsLoading, which the refresh indicator both reads and sets.
        /// </summary>
        bool _isLoading;
        /// <summary>
        /// Guard private to this class; unlike IsLoading, no binding can change it.
        /// </summary>
        bool _loading;
        ObservableRangeCollection<BasePollModel> _polls;
        List<PollModel> _pollsList;
        List<PollUnderTitleModel> _underTitlesOptions;
        ObservableRangeCollection<PollDropdownModel> _topSentateRaces;
        ObservableRangeCollection<PollDropdownModel> _topGovernorRaces;
        List<QuickLinksModel> _quickLinks;
        string _quickLinksTitle1;
        string _quickLinksTitle2;
        PollDropdownModel _selectedSenateItem;
        PollDropdownModel _selectedGovernorItem;
        #endregion

        #region Constructor

        public override async void OnAppearing()
        {
            base.OnAppearing();
            // One load at a time: the RefreshView (IsRefreshing bound to IsLoading) asks for another as this one starts.
            if (_loading)
                return;
            _loading = true;
            try
            {
                IsLoading = true;
                PollsList = (await PollsService.FetchElectionCoverageAsync()).Poll;
                // Must be loaded before BuildPollsList, which walks these under-titles to make the
                // sections.
                UnderTitlesOptions = await PollsService.FetchPollUnderTitlesAsync();

                // the quick links hold the two dropdown lists of top races (Senate, Governor)
                var quickLinks = await PollsService.FetchQuickLinksAsync();
                var senateItems = quickLinks.QuickLinksList1;
                TopSentateRaces = new ObservableRangeCollection<PollDropdownModel>(senateItems);

                var governorItems = quickLinks.QuickLinksList2;
                TopGovernorRaces = new ObservableRangeCollection<PollDropdownModel>(governorItems);

                // QuickLinks needs at least two entries; with fewer the indexer throws, the catch
                // logs it, and Polls keeps its earlier rows because BuildPollsList never runs.
                QuickLinksTitle1 = quickLinks.QuickLinks[0].QuickLinksTitle;
                QuickLinksTitle2 = quickLinks.QuickLinks[1].QuickLinksTitle;
                BuildPollsList();
                // Needed because these setters raise nothing; without it the page would keep
                // showing the previous lists.
                OnPropertyChanged(nameof(TopSentateRaces));
                OnPropertyChanged(nameof(TopGovernorRaces));
                OnPropertyChanged(nameof(Polls));
                // Cleared on both the success and failure paths so a later appearance or refresh
                // can load again.
                _loading = false;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                LogException(ex);
                _loading = false;
                IsLoading = false;
            }
            finally
            {
                // Runs after either path, so the refresh indicator is switched off whatever
                // happened.
                IsLoading = false;
            }
        }

        // A header per under-title, then its polls: a poll's type names the id of its under-title.
        // Each load builds whole new lists, so loads that overlap never mix their rows.
        private void BuildPollsList()
        {
            var polls = new ObservableRangeCollection<BasePollModel>();
            foreach (var underTitle in UnderTitlesOptions)
            {
                polls.Add(new PollStaticHeaderModel { Title = underTitle.DisplayName });
                // Example: under-titles (1, "Senate") and (2, "House") with polls of types 2, 1, 2
                // give Senate header, type-1 poll, House header, both type-2 polls; a poll whose
                // Type matches no under-title is left out.
                polls.AddRange(PollsList.Where(x => x.Type == underTitle.Id).ToList());
            }
            // Assigned without a notice; OnAppearing raises the Polls change after this returns.
            Polls = polls;
        }

        public PollsViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, IPollsService pollsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            PollsService = pollsService;

            // Collections start empty so bindings, and the commands that read the race lists,
            // never meet null before the first load.
            UnderTitlesOptions = new List<PollUnderTitleModel>();
            TopSentateRaces = new ObservableRangeCollection<PollDropdownModel>();
            TopGovernorRaces = new ObservableRangeCollection<PollDropdownModel>();
            Polls = new ObservableRangeCollection<BasePollModel>();
            GoToPollDetailsCommand = new Command(InvokedGoToPollDetailsCommand);
            RefreshPageCommand = new Command(InvokedRefreshPageCommand);
            SaveArticleCommand = new Command<PollModel>(InvokedSaveArticleCommand);
            // The tapped string goes to the web view page unchanged as its Url parameter.
            GoToWebViewCommand = new AsyncCommand<string>(async (obj) => { await NavigationService.NavigateAsync(NavigationRoutes.WebviewPage, new NavigationParameters { { NavigationParameterKeys.Url, obj } }); });


            // parameter "2": the second list (governor races), else the first
            ShowQuicklinksDialogCommand = new AsyncCommand<string>(async (list) => {
                var second = list == "2";
                await NavigationService.NavigateAsync(NavigationRoutes.QuickLinksDialog, new NavigationParameters {
                    { NavigationParameterKeys.PageTitle, second ? QuickLinksTitle2 : QuickLinksTitle1 },
                    { NavigationParameterKeys.QuickLinks, second ? TopGovernorRaces : TopSentateRaces } });
            });

            // the race picked in a dropdown list, else the list's first race
            // as the quick links dialog does
            SelectedFirstQuickLinkCommand = new AsyncCommand<PollDropdownModel>(async (race) =>
            {
                // Returns only when no race was passed and the list is empty, so First below
                // always has an item to take.
                if (race is null && TopSentateRaces.Count == 0) return;
                await QuickLinksViewModel.OpenQuickLinkAsync(NavigationService, race ?? TopSentateRaces.First());
            });
            SelectedSecondQuickLinkCommand = new AsyncCommand<PollDropdownModel>(async (race) =>
            {
                if (race is null && TopGovernorRaces.Count == 0) return;
                await QuickLinksViewModel.OpenQuickLinkAsync(NavigationService, race ?? TopGovernorRaces.First());
            });
        }
        #endregion

        #region Commands
        /// <summary>
        /// obj's text must read as an integer, such as 42 or "42"; that number is passed as the
        /// PollId parameter.
        /// </summary>
        private async void InvokedGoToPollDetailsCommand(object obj)
        {
            var param = new NavigationParameters {
                { NavigationParameterKeys.PollId, int.Parse(obj.ToString()) }
            };

            await NavigationService.NavigateAsync(NavigationRoutes.PollsDetailsPage, param);
        }

        private void InvokedSaveArticleCommand(PollModel obj)
        {
        }

        /// <summary>
        /// Calls OnAppearing without awaiting it; if a load is already running, the _loading guard
        /// drops this one.
        /// </summary>
        private async void InvokedRefreshPageCommand()
        {
            OnAppearing();
        }
        #endregion
    }
}
