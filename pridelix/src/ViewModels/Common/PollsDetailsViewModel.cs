/*
 * Loads a poll's details and prepares everything its detail page shows. On navigation it builds
 * the chart address from the poll id. Offline, it sends the user straight to the web view page
 * with that address. Online, it fetches the details, marks the average rows, shows the first page
 * of rows, builds the candidate header and average cells and the snapshot HTML, and starts a
 * race-history lookup without awaiting it. The paging state (_allPollsToFilter, _skip,
 * _totalPolls) is set only by a successful load, and the load-more command then reads it. Links
 * and races share one helper that opens the web view.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Prism.Mvvm;
using Prism.Navigation;
using pridelix.DTOs.NavigationParams;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using pridelix.Interfaces.Services.Polls;
using pridelix.Interfaces.Essentials;
using System.Net.Http.Headers;
using pridelix.Models.Polls;
using pridelix.Models.Common;
using pridelix.ViewModels.Base;
using pridelix.Utils;
using pridelix.IoC;
using pridelix.Interfaces.Platform;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Helpers.Common;

namespace pridelix.ViewModels.Common
{
    public partial class PollsDetailsViewModel: BaseViewModel
    {
        private readonly IPollsService PollsService;
        private readonly ISecureStorageService SecureStorageService;
        /// <summary>
        /// Format template whose {0} receives the poll id. The result becomes Url and is also the
        /// offline fallback page.
        /// </summary>
        const string _baseUrl = "https://www.pollsite.example/poll/race/{0}/ios_app_chart.html";

        public PollsDetailsViewModel(
            IPollsService service,
            ISecureStorageService secureStorageService, INavigationService navigationService, IPageDialogService pageDialogService,
            IDialogService dialogService, IFirebaseAnalyticsService analyticsService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            PollsService = service;
            SecureStorageService = secureStorageService;
            // an under-title piece without a link (plain text) opens nothing
            GoToSmallTitleCommand = new AsyncCommand<UnderTitleModel>(link => string.IsNullOrEmpty(link?.Link) ? Task.CompletedTask : OpenInWebViewAsync(link.Link, link.Title));
            GoToWebViewCommand = new AsyncCommand<RaceModel>(race => OpenInWebViewAsync(race.CompleteUrl, race.Name));
            // The load-more command runs synchronously and appends the next page from the list
            // fetched earlier, without fetching again.
            LoadMorePollsCommand = new Command(InvokeLoadMorePollsAction);

        }

        /// <summary>
        /// Each [ObservableProperty] field gets a generated property that raises change
        /// notifications (for example _url becomes Url). The code assigns the properties so that
        /// bindings update.
        /// </summary>
        [ObservableProperty]
        string _url;

        [ObservableProperty]
        string _pollName;

        [ObservableProperty]
        string _snapshotTitle;

        [ObservableProperty]
        public string _underTitleSmallFormated;

        [ObservableProperty]
        public double _width;

        [ObservableProperty]
        public bool _showChart;

        [ObservableProperty]
        public List<PollDetailsGroupCell> _pollDetails;

        [ObservableProperty]
        public ObservableRangeCollection<PollDetailsModel> _allPolls;

        [ObservableProperty]
        public List<PoolDetailsColumn> _dALDEFENAveragePoll;

        [ObservableProperty]
        public List<PoolDetailsColumn> _columns;

        [ObservableProperty]
        public List<int> _columnsWidth;

        [ObservableProperty]
        public List<string> _columnsHeaderWidth;

        [ObservableProperty]
        public List<UnderTitleModel> _underTitleSmallLinks;

        [ObservableProperty]
        public List<UnderTitleModel> _underTitleMobileLinks;

        [ObservableProperty]
        public List<RaceModel> _races;

        [ObservableProperty]
        public bool _showDALDEFENCell;

        [ObservableProperty]
        public double _allPollsHeight;

        [ObservableProperty]
        public bool _showLoadMoreView;

        [ObservableProperty]
        public HtmlWebViewSource _snapshotSource;

        /// <summary>
        /// The full fetched row list. AllPolls holds only the prefix of it that has been paged in
        /// so far.
        /// </summary>
        List<PollDetailsModel> _allPollsToFilter;

        double _pageWidth;

        string _daldefenAverage;

        /// <summary>
        /// Poll id from navigation. It fills the chart address and selects the race history.
        /// </summary>
        int _pollId;

        /// <summary>
        /// Number of fetched rows. It is compared with AllPolls.Count to decide whether load-more
        /// stays visible.
        /// </summary>
        public int _totalPolls;

        /// <summary>
        /// Count of rows already taken from _allPollsToFilter. The next page starts at this offset.
        /// </summary>
        public int _skip;

        ICommand goToSmallTitleCommand;

        ICommand goToWebViewCommand;

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Nothing happens when no parameters arrive, so the page keeps its defaults.
            if (parameters.Any())
            {
                _pollId = parameters.GetValue<int>(NavigationParameterKeys.PollId);
                _pageWidth = parameters.GetValue<double>(NavigationParameterKeys.CorrectWidth);

                Width = _pageWidth ;
                var url = string.Format(_baseUrl, _pollId);
                Url = url;

                // Without internet nothing is fetched. The chart address opens in the web view and
                // the method returns, leaving every detail property unset.
                if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    var param = new NavigationParameters
                        {
                            { NavigationParameterKeys.Url , url },
                            { NavigationParameterKeys.PageTitle , _pollName }
                        };

                    await NavigationService.NavigateAsync(NavigationRoutes.WebviewPage, param);

                    return;
                }

                var result = await PollsService.FetchPollDetailDataAsync(_pollId.ToString(), default);
                // Cleared before BuildDALDEFENAverageCell, which may store the first row's fourth
                // candidate value here.
                _daldefenAverage = "";

                if (result != null)
                {

                    // With an empty poll list AllPolls stays null. The lifted comparison below
                    // against a null count is false, so load-more stays hidden.
                    if (result.Polls.Any())
                    {
                        _allPollsToFilter = result.Polls;

                        // the site's average: the first row and the rows of its type
                        foreach (var averagePoll in _allPollsToFilter.Where(x => x.Type == _allPollsToFilter[0].Type))
                            averagePoll.IsDALDEFENAverageData = true;

                        _totalPolls = _allPollsToFilter.Count();

                        // For example, with 25 rows and a page size of 10, the first page shows 10
                        // rows and _skip becomes 10.
                        var pollsToShow = _allPollsToFilter.Take(BaseConstants.TotalPollsShownPerPage).ToList();

                        _skip = pollsToShow.Count;

                        AllPolls = new ObservableRangeCollection<PollDetailsModel>(pollsToShow);

                        // The sample-size and margin-of-error flags arrive as strings, and only
                        // "1" counts as true.
                        BuildHeaderColumns(result.Candidate, result.PollSampleSize == "1", result.PollMarginError == "1");
                        // The first fetched row supplies the average cells.
                        BuildDALDEFENAverageCell(_allPollsToFilter[0], result.Candidate, result.PollSampleSize == "1", result.PollMarginError == "1");

                        // The mobile chart title wins whenever it is present; otherwise the
                        // general title is used.
                        if (result.PollMobileChartTitle is not null)
                            PollName = result.PollMobileChartTitle;
                        else
                            PollName = result.Title;

                        SnapshotTitle = result.Snapshot?.SnapshotTitle;

                        // If Snapshot is null, both placeholders are formatted as empty text.
                        var html_code = string.Format(Base.HtmlCode.HtmlFormat, SnapshotTitle, result.Snapshot?.SnapshotContent);


                        SnapshotSource = new HtmlWebViewSource()
                        {
                            Html = html_code
                        };

                        UnderTitleSmallFormated = result.UnderTitleSmallFormated;

                        UnderTitleSmallLinks = result.UnderTitleSmallLinks;

                        UnderTitleMobileLinks = result.UnderTitleMobileLinks;

                        // The first row's type marks average rows. Only the other rows in the
                        // currently shown page count toward the list height.
                        var firstPollType = AllPolls.First().Type;
                        var polls = new ObservableRangeCollection<PollDetailsModel>(AllPolls.Where(x => x.Type != firstPollType));

                        if (polls.Count() > 0)
                        {
                            // Each row adds 48 + 5 = 53, so 4 rows give 212. With no such rows,
                            // AllPollsHeight keeps its earlier value.
                            AllPollsHeight = polls.Count() * 48 + (polls.Count() * 5);
                        }

                        // prepare under title links
                        BuildTitleHeaders(result);

                    }

                    // The `?.` leaves the right side null when no page was built, which makes the
                    // whole test false.
                    ShowLoadMoreView = _totalPolls > AllPolls?.Count;
                }


            }
        }

        #region Controls actions

        /*
        Action to notify the polls detail container of the correct width
        */
        public Action<double> SetCorrectWidthAction { private get; set; }

        /*
        Action to notify the polls detail container that the number of columns has been updated
        */
        public Action SetColumnsWidthAction { private get; set; }

        /*
        Action to notify the polls detail container that more polls should be loaded
        */
        public Action LoadMorePollsAction { private get; set; }

        public ICommand GoToSmallTitleCommand
        {
            get => goToSmallTitleCommand;
            set
            {
                goToSmallTitleCommand = value;
            }
        }

        public ICommand GoToWebViewCommand
        {
            get => goToWebViewCommand;
            set
            {
                goToWebViewCommand = value;

            }
        }

        public ICommand LoadMorePollsCommand { get; }

        /// <summary>
        /// Depends on OnNavigatedTo having filled _allPollsToFilter and AllPolls. With 25 rows and
        /// a page size of 10, the third call skips 20, adds 5, and sets _skip to 25. AllPolls then
        /// equals the total and load-more hides.
        /// </summary>
        void InvokeLoadMorePollsAction()
        {
            var pollsToShow = _allPollsToFilter.Skip(_skip).Take(BaseConstants.TotalPollsShownPerPage).ToList();
            _skip += pollsToShow.Count;
            AllPolls.AddRange(pollsToShow);
            ShowLoadMoreView = _totalPolls > AllPolls.Count;
            // Lets the container react, for example by re-measuring, after the rows are added.
            LoadMorePollsAction?.Invoke();
        }

        /// <summary>
        /// Shared navigation for links, races and other web targets: the address and the title go
        /// in as page parameters.
        /// </summary>
        Task OpenInWebViewAsync(string url, string title) =>
            NavigationService.NavigateAsync(NavigationRoutes.WebviewPage, new NavigationParameters
            {
                { NavigationParameterKeys.Url, url },
                { NavigationParameterKeys.PageTitle, title }
            });

        // The race history, fetched for a race listed in the published ids only (the others have no history day: none).
        async void BuildTitleHeaders(CompletePoolDetailsModel result)
        {
            try
            {
                var racesWithHistory = await PollsService.FetchRaceWithHistoryAsync();
                // Polls not in the published id list get an empty race list. If either fetch
                // throws, the error is only logged and Races keeps its earlier value.
                Races = racesWithHistory.RaceIds.Contains(_pollId)
                    ? (await PollsService.FetchHistoryDayAsync(_pollId.ToString())).Races
                    : new List<RaceModel>();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Builds one header column per candidate, in the fetched order.
        /// </summary>
        void BuildHeaderColumns(List<CandidateModel> candidates, bool showSample, bool showMoE)
        {

            var columns = new List<PoolDetailsColumn>();

            foreach (var obj in candidates.Select((value, i) => new { i, value }))
            {

                // Keeps the name's first word, cut to 9 characters. For example, "Maximiliana Ray"
                // gives "Maximilia".
                var candidateName = candidates[obj.i].Name.Split(' ')[0];

                if (candidateName.Length > 9)
                {
                    candidateName = candidateName.Substring(0, 9);
                }

                columns.Add(new PoolDetailsColumn
                {
                    Title = candidateName
                });

            }


            Columns = columns;

        }

        /// <summary>
        /// Builds one cell per candidate value of the given row, in the same order as the header
        /// columns.
        /// </summary>
        void BuildDALDEFENAverageCell(PollDetailsModel pollDetailsModel, List<CandidateModel> candidates, bool showSample, bool showMoE)
        {

            var daldefenAverageCells = new List<PoolDetailsColumn>();

            foreach (var obj in pollDetailsModel.Candidates.Select((value, i) => new { i, value }))
            {
                var value = obj.value.Value;

                // Index 3 is the fourth value. When a row has fewer than four candidates,
                // _daldefenAverage stays empty.
                if (obj.i == 3)
                {
                    _daldefenAverage = value;
                }

                daldefenAverageCells.Add(new PoolDetailsColumn
                {
                    Title = value
                });
            }

            DALDEFENAveragePoll = daldefenAverageCells;
        }

        void InvokeSetCorrectWidthAction(double obj)
        {
        }
        #endregion   
    }
}
