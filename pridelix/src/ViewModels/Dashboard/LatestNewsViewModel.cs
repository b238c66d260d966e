/*
 * Fetches news items from the latest-news service and regroups them under category headers into
 * LatestNewsGruoped. It provides commands to refresh, to open an item in the in-app web view and
 * to open it in the device browser. The page-appearance load and the refresh command share
 * BuildLatestNewsList, but only the refresh path shows IsLoading and uses _refreshing to block
 * re-entry. A failed fetch is logged and leaves the previous grouped list untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.LatestNews;
using pridelix.IoC;
using pridelix.Models.Common;
using pridelix.Models.Base;
using pridelix.Models.LatestNews;
using pridelix.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard {
    public class LatestNewsViewModel : BaseViewModel {
        readonly ILatestNewsService LatestNewsService;
        private bool _isLoading;
        /// <summary>
        /// Set only from the start to the end of the fetch in InvokedRefreshPageCommand.
        /// </summary>
        private bool _refreshing;
        private List<LatestNewModel> _latestNews;
        private List<BaseModel> _latestNewsGruoped;
        ICommand _refreshPageCommand;
        ICommand _goToArticleDetailsCommand;
        ICommand _saveArticleCommand;

        public LatestNewsViewModel( INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService, ILatestNewsService latestNewsService )
            : base( navigationService, pageDialogService, dialogService, analyticsService ) {
            LatestNewsService = latestNewsService;
            RefreshPageCommand = new Command( InvokedRefreshPageCommand );
            GoToArticleDetailsCommand = new Command<object>( InvokedGoToArticleDetailsCommand );
            SaveArticleCommand = new Command<LatestNewModel>( InvokedSaveArticleCommand );
        }

        /// <summary>
        /// base.OnAppearing runs only after the fetch has finished or failed, since it follows the
        /// awaited call.
        /// </summary>
        public override async void OnAppearing() {
            try {
            var latestNews = await LatestNewsService.FetchLatestNewsAsync();
            BuildLatestNewsList( latestNews );
            } catch( Exception ex ) {
                LogException( ex );
            }
            base.OnAppearing();
        }

        public ICommand RefreshPageCommand {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        public ICommand GoToArticleDetailsCommand {
            get { return _goToArticleDetailsCommand; }
            private set { _goToArticleDetailsCommand = value; }
        }

        public ICommand SaveArticleCommand {
            get { return _saveArticleCommand; }
            private set { _saveArticleCommand = value; }
        }

        public bool IsLoading {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Holds GroupHeaderModel rows interleaved with LatestNewModel rows.
        /// </summary>
        public List<BaseModel> LatestNewsGruoped {
            get { return _latestNewsGruoped; }
            set { _latestNewsGruoped = value ; OnPropertyChanged(); }
        }

        public List<LatestNewModel> LatestNews {
            get { return _latestNews; }
            set { _latestNews = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Writes one header per distinct Category, each followed by its items in input order. For
        /// example, a(Sport), b(Local), c(Sport) becomes Sport, a, c, Local, b. Null input throws
        /// inside Select, and both callers catch and log that.
        /// </summary>
        private void BuildLatestNewsList( List<LatestNewModel> latestNewsList ) {
            var groupedItems = new List<BaseModel>();
            var categories =
                latestNewsList.Select( x => x.Category ).Distinct().ToList();
            foreach( var item in categories ) {
                groupedItems.Add( new GroupHeaderModel { Title = item } );
                foreach( var latestNew in latestNewsList ) {
                    if( latestNew.Category == item ) {
                        groupedItems.Add( latestNew );
                    }
                }
            }
            LatestNewsGruoped = groupedItems;
        }

        private async void InvokedRefreshPageCommand() {
            // One load at a time: the RefreshView (IsRefreshing bound to IsLoading) asks for another as this one starts.
            if( _refreshing )
                return;
            _refreshing = true;
            IsLoading = true;
            try {
            var latestNewsList = await LatestNewsService.FetchLatestNewsAsync();
            BuildLatestNewsList( latestNewsList );
            } catch( Exception ex ) {
                LogException( ex );
            }
            // Also runs after a logged failure, so a failed refresh does not leave the guard set
            // or the spinner showing.
            _refreshing = false;
            IsLoading = false;
        }

        /// <summary>
        /// Expects a LatestNewModel; any other type fails the cast before navigation starts.
        /// </summary>
        private async void InvokedGoToArticleDetailsCommand( object obj ) {
            var navigationParameters = new NavigationParameters { { "Url", ( (LatestNewModel)obj ).Link } };
            navigationParameters.Add( "Title", ( (LatestNewModel)obj ).Title );
            await NavigationService.NavigateAsync( NavigationRoutes.WebviewPage, navigationParameters );
        }

        /// <summary>
        /// Hands the link to the system browser without awaiting; the in-app web view is not used
        /// here.
        /// </summary>
        private void InvokedSaveArticleCommand( LatestNewModel obj ) {
            Xamarin.Essentials.Browser.OpenAsync( obj.Link );
        }
    }
}
