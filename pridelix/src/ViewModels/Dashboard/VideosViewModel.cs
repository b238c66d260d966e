/*
 * Fetches the whole video list once through IVideosService and shows it on the videos page ten at
 * a time. OnAppearing, also run by RefreshPageCommand, stores everything in _allVideos, resets the
 * page counter and replaces Videos with the first page. LoadMoreVideosCommand then appends later
 * pages from that stored list without fetching again. GoToVideoPlayerCommand navigates to the
 * route each video names and passes the video along. A _loading flag keeps loads from overlapping,
 * while IsLoading and IsLoadingMoreItems drive the two busy indicators.
 */
using System;
using System.Collections.Generic;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Videos;
using pridelix.Models.Videos;
using Xamarin.CommunityToolkit.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard
{
    public class VideosViewModel : BaseViewModel
    {
        private readonly IVideosService VideosService;

        public override async void OnAppearing()
        {
            base.OnAppearing();
            // One load at a time: the RefreshView (IsRefreshing bound to IsLoading) asks for another as this one starts.
            if (_loading)
                return;
            _loading = true;
            IsLoading = true;
            try
            {
                // The full list is kept so that later pages are served from memory.
                _allVideos = await VideosService.FetchVideosAsync();
                // Reset together with Videos so paging starts again from the first page after
                // every reload.
                _videosCounter = 0;
                // Take copes with short lists: four videos give four rows and nothing more to
                // load.
                Videos = new ObservableRangeCollection<VideoModel>(_allVideos.Take(PAGINATED_ITEMS_COUNT));
                _loading = false;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                LogException(ex);
                _loading = false;
                IsLoading = false;
            }

        }


        #region Properties
        ICommand _goToVideoPlayerCommand;
        public ICommand GoToVideoPlayerCommand
        {
            get { return _goToVideoPlayerCommand; }
            private set { _goToVideoPlayerCommand = value; }
        }

        ICommand _refreshPageCommand;
        public ICommand RefreshPageCommand
        {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        ICommand _loadMoreVideosCommand;
        public ICommand LoadMoreVideosCommand
        {
            get { return _loadMoreVideosCommand; }
            private set { _loadMoreVideosCommand = value; }
        }

        /// <summary>
        /// Page size for both the first page and each appended page.
        /// </summary>
        const int PAGINATED_ITEMS_COUNT = 10;

        /// <summary>
        /// Starts empty so loading more before the first fetch adds nothing, since 0 + 10 &lt; 0 is
        /// false.
        /// </summary>
        List<VideoModel> _allVideos = new List<VideoModel>();
        ObservableRangeCollection<VideoModel> _videos;

        public ObservableRangeCollection<VideoModel> Videos
        {
            get { return _videos; }
            // Notifies when the collection is replaced; appended rows rely on the collection's own
            // change events.
            set { _videos = value; OnPropertyChanged(); }
        }

        bool _loading;
        bool _isLoading;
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

        bool _isLoadingMoreItems;

        public bool IsLoadingMoreItems
        {
            get { return _isLoadingMoreItems; }
            set
            {
                if (_isLoadingMoreItems != value)
                {
                    _isLoadingMoreItems = value;
                    OnPropertyChanged(nameof(IsLoadingMoreItems));
                }
            }
        }

        /// <summary>
        /// Rises in steps of ten, one step per appended page, and is compared against the total to
        /// decide whether more pages remain.
        /// </summary>
        int _videosCounter;

        #endregion

        #region Constructor
        public VideosViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService, IVideosService videosService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            VideosService = videosService;
            GoToVideoPlayerCommand = new Command<object>(InvokedGoToVideoPlayerCommand);
            RefreshPageCommand = new Command(InvokedRefreshPageCommand);
            LoadMoreVideosCommand = new Command(InvokeLoadMoreVideosCommand);
        }
        #endregion

        #region Commands
        /// <summary>
        /// obj is the tapped VideoModel; its PlayerRoute picks the player page, and the model
        /// itself goes under BaseVideoViewModel.VideoParameter.
        /// </summary>
        private async void InvokedGoToVideoPlayerCommand(object obj)
        {
            var param = new NavigationParameters {
                    { BaseVideoViewModel.VideoParameter, obj },
                };
            string playerRoute = ((VideoModel)obj).PlayerRoute;
            await NavigationService.NavigateAsync(playerRoute, param);
        }

        private async void InvokeLoadMoreVideosCommand()
        {
            // Example with 25 videos: 0+10<25 appends items 11–20 and the counter becomes 10;
            // 20<25 appends items 21–25 and the counter becomes 20; 30<25 fails, so nothing more
            // is added.
            if (_videosCounter + PAGINATED_ITEMS_COUNT < _allVideos.Count)
            {
                IsLoadingMoreItems = true;
                // Skip uses the number of rows already shown, so no row is added twice; the append
                // runs on the main thread because the bound collection raises its events there.
                await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => Videos.AddRange(_allVideos.Skip(Videos.Count).Take(PAGINATED_ITEMS_COUNT)));

                // Keeps IsLoadingMoreItems true for one second after the rows are added.
                await Task.Delay(1000);

                // Advanced only after the delay, so a second request in that window sees the old
                // counter.
                _videosCounter += PAGINATED_ITEMS_COUNT;
                IsLoadingMoreItems = false;
            }
        }

        /// <summary>
        /// Calls OnAppearing without awaiting it; the _loading guard drops the call while a load is
        /// running.
        /// </summary>
        private async void InvokedRefreshPageCommand()
        {
            OnAppearing();
        }
        #endregion
    }
}
