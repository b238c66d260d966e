using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Prism.Mvvm;
using Prism.Navigation;
using pridelix.DTOs.NavigationParams;
using System;
using System.Collections.Generic;
using System.Linq;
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
using pridelix.Enums.Common;
using pridelix.Helpers.Common;

namespace pridelix.ViewModels.Common
{
    public partial class PollsDetailsViewModel: BaseViewModel
    {
        private readonly IPollsService PollsService;
        private readonly ISecureStorageService SecureStorageService;
        const string _baseUrl = "https://www.pollsite.example/poll/race/{0}/ios_app_chart.html";

        public PollsDetailsViewModel(
            IPollsService service,
            ISecureStorageService secureStorageService)
        {
            PollsService = service;
            SecureStorageService = secureStorageService;

        }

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
        public ObservableRangeCollection<PollDetailsGroupCell> _allPolls;

        [ObservableProperty]
        public List<PoolDetailsColumn> _daldeFenAveragePoll;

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

        List<PollDetailsGroupCell> _allPollsToFilter;

        double _pageWidth;

        string _daldefenAverage;

        int _pollId;

        public int _totalPolls;

        public int _skip;

        ICommand goToSmallTitleCommand;

        ICommand goToWebViewCommand;

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.Any())
            {
                _pollId = parameters.GetValue<int>(NavigationParameterKeys.PollId);
                _pageWidth = parameters.GetValue<double>(NavigationParameterKeys.CorrectWidth);

                Width = _pageWidth ;
                var url = string.Format(_baseUrl, _pollId);
                Url = url;

                if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    var param = new NavigationParameters
                        {
                            { NavigationParameterKeys.Url , url },
                            { NavigationParameterKeys.PageTitle , _pollName }
                        };

                    var result = await NavigationService.NavigateAsync("WebViewPage", param);

                    return;
                }

                var pollService = await PollsService.GetPollsAsync<CompletePoolDetailsModel>(_pollId);
                _daldefenAverage = "";

                if (pollService.IsOk)
                {

                    var result = pollService.Result;

                    if (result.Races.Any())
                    {
                        Races = result.Races.Select( x=> x.Race).ToList();
                    }

                    if (result.Details.Any())
                    {
                        _allPollsToFilter = result.Details.First().Polls;

                        _totalPolls = _allPollsToFilter.Count();

                        var pollsToShow = _allPollsToFilter.Take(BaseConstants.TotalPollsShownPerPage).ToList();

                        _skip = pollsToShow.Count;

                        AllPolls = new ObservableRangeCollection<PollDetailsGroupCell>(pollsToShow);

                        if (result.LegacyName is not null)
                            PollName = result.LegacyName;
                        else
                            PollName = AllPolls.First().PollName;

                        string snapshot = string.Empty;
                        string snapshotToShowTitle = string.Empty;

                        // determine what to do with links view
                        if (result.Links.Any())
                        {
                            double incremental_with = App.ScreenWidth / 3 - (BaseConstants.LinkSidePadding * 2);
                            var underTitleSmallLinks = new List<UnderTitleModel>();
                            var underTitleWithTooltips = new List<UnderTitleModel>();

                            foreach (var link in result.Links)
                            {
                                underTitleSmallLinks.Add(new UnderTitleModel
                                {
                                    Title = $"{link.Title}{link.IconAsText}",
                                    Tooltip = link.ToolTip,
                                    Action = link.Action,
                                    Width = incremental_with
                                });

                                var defaultHtml = "{placeholder}";


                                if (link.Title == "CANDIDATES")
                                {

                                    snapshot = TextUtility.ConvertTextWithArrayOfLinkedItemsFromHtml(result.Snapshot, ",", defaultHtml, _pollName);

                                    snapshotToShowTitle = $"{_pollName} Candidates";
                                }
                                if (link.Title.Contains("MEDIAN"))
                                {
                                    snapshot = TextUtility.ConvertTextWithArrayOfLinkedItemsFromHtml(result.LegacyMedian, ",", defaultHtml, _pollName);
                                    snapshotToShowTitle = $"{_pollName} {link.Title.Substring(6, link.Title.Length - 6)}";

                                }


                                //create another list here with all tooltips
                                underTitleWithTooltips.Add(new UnderTitleModel
                                {
                                    Title = $"{link.Title}{TextUtility.SanitizeString(TextUtility.RemoveLinks(link.IconAsText))}",
                                    Tooltip = link.ToolTip,
                                    Action = link.Action,
                                    Width = incremental_with
                                });
                            }

                            var html_code = string.Format(Base.HtmlCode.HtmlFormat, snapshotToShowTitle, snapshot);


                            SnapshotSource = new HtmlWebViewSource()
                            {
                                Html = html_code
                            };

                            UnderTitleSmallLinks = underTitleSmallLinks;

                            UnderTitleMobileLinks = underTitleWithTooltips;
                        }
                        else
                        {

                            var underTitleSmallLinks = new List<UnderTitleModel>();

                            snapshotToShowTitle = $"{_pollName} Candidates";

                            var link = new Link
                            {
                                Title = "CANDIDATES",
                                Page = "CANDIDATES"
                            };

                            var defaultHtml = "{placeholder}";

                            // candidates only
                            snapshot = TextUtility.ConvertTextWithArrayOfLinkedItemsFromHtml(result.Snapshot, ",", defaultHtml, _pollName);

                            var html_code = string.Format(Base.HtmlCode.HtmlFormat, snapshotToShowTitle, snapshot);


                            SnapshotSource = new HtmlWebViewSource
                            {
                                Html = html_code,
                            };

                            UnderTitleSmallFormated = $"{link.Title.Split('#')[0]}<font size=\"1\">:</font>";

                            underTitleSmallLinks.Add(new UnderTitleModel
                            {
                                Title = $"{link.Title}{link.IconAsText}",
                                Tooltip = link.ToolTip,
                            });

                            UnderTitleSmallLinks = underTitleSmallLinks;

                        }

                        var firstPollType = AllPolls.First().Type;
                        var polls = new ObservableRangeCollection<PollDetailsGroupCell>(AllPolls.Where(x => x.Type != firstPollType));

                        if (polls.Count() > 0)
                        {
                            AllPollsHeight = polls.Count() * 48 + (polls.Count() * 5);
                        }

                        // prepare under title links
                        BuildTitleHeaders(result);

                    }

                    ShowLoadMoreView = _totalPolls > AllPolls.Count;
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
            set
            {
                goToSmallTitleCommand = value;
            }
        }

        public ICommand GoToWebViewCommand
        {
            set
            {
                goToWebViewCommand = value;

            }
        }

        void InvokeLoadMorePollsAction()
        {
            LoadMorePollsAction();
        }

        async void BuildTitleHeaders(CompletePoolDetailsModel result)
        {
            await PollsService.GetHistoryDayAsync(result.Races.FirstOrDefault()!.Race!.RaceId);
        }

        void BuildHeaderColumns(List<CandidateModel> candidates, bool showSample, bool showMoE)
        {

            var (WidthList, headerOnlyWidths, propertyWidths) =
                PollsUtils.CalculateColumnWidthsAndHeaderWidths(new PollColumInfo{ currentWidth = Width, candidates = candidates,
                 showMoE = showMoE, showSample = showSample});


            ColumnsWidth = WidthList;
            ColumnsHeaderWidth = headerOnlyWidths;

            var columns = new List<PoolDetailsColumn>();

            foreach (var obj in propertyWidths.Select((value, i) => new { i, value }))
            {

                var candidateName = candidates[obj.i].CandidateName.Split(' ')[0];

                if (candidateName.Length > 9)
                {
                    candidateName = candidateName.Substring(0, 9);
                }

                columns.Add(new PoolDetailsColumn
                {
                    key = obj.value.Key,
                    Title = candidateName
                });

            }


            Columns = columns;

        }

        void BuildDALDEFENAverageCell(PollDetailsModel pollDetailsModel, List<CandidateModel> candidates, bool showSample, bool showMoE)
        {

            var daldefenAverageCells = new List<PoolDetailsColumn>();

            var (WidthList, headerOnlyWidths, propertyWidths) =
                 PollsUtils.CalculateColumnWidthsAndHeaderWidths(new PollColumInfo{ currentWidth = Width, candidates = candidates,
                 showMoE = showMoE, showSample = showSample});

            foreach (var obj in propertyWidths.Select((value, i) => new { i, value }))
            {
                var value = pollDetailsModel.GetType().GetProperty(obj.value.Key)?.GetValue(pollDetailsModel, null) as string;

                if (obj.i == 3)
                {
                    _daldefenAverage = value;
                }

                daldefenAverageCells.Add(new PoolDetailsColumn
                {
                    key = obj.value.Key,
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
