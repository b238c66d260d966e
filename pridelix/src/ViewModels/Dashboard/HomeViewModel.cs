/*
 * Fetches home items from the home service and flattens them into one list in which each category
 * header is followed by that category's items. It also offers commands that open an item in the
 * in-app web view or in the device browser. Loading happens when the page appears and on refresh,
 * but only the refresh path sets IsLoading and uses _refreshing to block overlapping loads. A
 * failed fetch is logged and leaves the previous HomeItems in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Home;
using pridelix.IoC;
using pridelix.Models.Common;
using pridelix.Models.Base;
using pridelix.Models.Home;
using pridelix.Models.LatestNews;
using pridelix.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard {
    public class HomeViewModel : BaseViewModel {
        readonly IHomeService HomeService;
        private List<HomeItemModel> _items;
        private List<BaseModel> _homeItems;
        private bool _isLoading;
        /// <summary>
        /// True while a refresh fetch is in flight; the appearance load neither reads nor sets it.
        /// </summary>
        private bool _refreshing;
        ICommand _goToArticleDetailsCommand;
        ICommand _goToCommonLineCommand;
        ICommand _refreshPageCommand;
        ICommand _saveArticleCommand;

        public HomeViewModel( INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService, IHomeService homeService )
            : base( navigationService, pageDialogService, dialogService, analyticsService ) {
            HomeService = homeService;
            GoToArticleDetailsCommand = new Command<object>( InvokedGoToArticleDetailsCommand );
            GoToCommonLineCommand = new Command<string>( InvokedGoToCommonLineCommand );
            RefreshPageCommand = new Command( InvokedRefreshPageCommand );
            SaveArticleCommand = new Command<HomeItemModel>( InvokedSaveArticleCommand );
        }

        /// <summary>
        /// Runs on every appearance with no loading indicator. An exception from the fetch or from
        /// BuildHomeList is logged, and HomeItems keeps its old value.
        /// </summary>
        public override async void OnAppearing() {
            try {
            var homeItems = await HomeService.FetchHomeItemsAsync();
            BuildHomeList( homeItems );
            } catch( Exception ex ) {
                LogException( ex );
            }
        }

        public ICommand GoToArticleDetailsCommand {
            get { return _goToArticleDetailsCommand; }
            private set { _goToArticleDetailsCommand = value; }
        }

        public ICommand GoToCommonLineCommand {
            get { return _goToCommonLineCommand; }
            private set { _goToCommonLineCommand = value; }
        }

        public ICommand RefreshPageCommand {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        public ICommand SaveArticleCommand {
            get { return _saveArticleCommand; }
            private set { _saveArticleCommand = value; }
        }

        public List<HomeItemModel> Items {
            get { return _items; }
            set { _items = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Mixed list of GroupHeaderModel rows and HomeItemModel rows, in the shape built by
        /// BuildHomeList.
        /// </summary>
        public List<BaseModel> HomeItems {
            get { return _homeItems; }
            set { _homeItems = value; OnPropertyChanged(); }
        }

        public bool IsLoading {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Emits one header per distinct Category, followed by every item whose Category equals it,
        /// keeping input order within a category. For example, items x(A), y(B), z(A) give header
        /// A, x, z, header B, y. Each category rescans the whole input, and an empty input yields
        /// an empty list.
        /// </summary>
        private void BuildHomeList( List<HomeItemModel> homeItems ) {
            var groupedItems = new List<BaseModel>();
            var categories = homeItems.Select( x => x.Category ).Distinct().ToList();
            foreach( var title in categories ) {
                groupedItems.Add( new GroupHeaderModel { Title = title } );
                foreach( var homeItem in homeItems ) {
                    if( homeItem.Category == title ) {
                        groupedItems.Add( homeItem );
                    }
                }
            }
            // Assigning a new list raises PropertyChanged for HomeItems; changing the old list in
            // place would raise nothing.
            HomeItems = groupedItems;
        }

        private async void InvokedRefreshPageCommand() {
            // One load at a time: the RefreshView (IsRefreshing bound to IsLoading) asks for another as this one starts.
            if( _refreshing )
                return;
            _refreshing = true;
            IsLoading = true;
            try {
            var homeItems = await HomeService.FetchHomeItemsAsync();
            BuildHomeList( homeItems );
            } catch( Exception ex ) {
                LogException( ex );
            }
            // Also reached after a logged failure, because the catch swallows the exception, so
            // the guard and the spinner are released either way.
            _refreshing = false;
            IsLoading = false;
        }

        /// <summary>
        /// The parameter must be a HomeItemModel or the cast throws; its Link and Title are passed
        /// to the web view page as Url and Title.
        /// </summary>
        private async void InvokedGoToArticleDetailsCommand( object obj ) {
            var navigationParameters = new NavigationParameters { { "Url", ( (HomeItemModel)obj ).Link } };
            navigationParameters.Add( "Title", ( (HomeItemModel)obj ).Title );
            await NavigationService.NavigateAsync( NavigationRoutes.WebviewPage, navigationParameters );
        }

        /// <summary>
        /// Uses the same route as article details but passes only Url, with no Title.
        /// </summary>
        private async void InvokedGoToCommonLineCommand( string url ) {
            var navigationParameters = new NavigationParameters { { "Url", url } };
            await NavigationService.NavigateAsync( NavigationRoutes.WebviewPage, navigationParameters );
        }

        /// <summary>
        /// Opens the link in the device browser through Xamarin.Essentials instead of the in-app
        /// web view; the returned task is not awaited.
        /// </summary>
        private void InvokedSaveArticleCommand( HomeItemModel obj ) {
            Xamarin.Essentials.Browser.OpenAsync( obj.Link );
        }
    }
}
