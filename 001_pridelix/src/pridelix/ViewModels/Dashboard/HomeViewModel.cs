using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using pridelix.Interfaces.Services.Home;
using pridelix.Models.Base;
using pridelix.Models.Home;
using pridelix.Models.LatestNews;
using pridelix.ServicesImplement.UtilsImpl.SearchHandlerService;
using pridelix.ViewModels.Base;
using pridelix.Views.Dashboard.LatestNews;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using MenuItemHeader = pridelix.Models.Home.MenuItemHeader;

namespace pridelix.ViewModels.Dashboard {
    public class HomeViewModel : BaseViewModel {
        readonly IHomeService HomeService;
        private List<HomeItemModel> _items;
        private List<BaseModel> _homeItems;
        private bool _isLoading;
        ICommand _goToArticleDetailsCommand;
        ICommand _goToCommonLineCommand;
        ICommand _refreshPageCommand;
        ICommand _saveArticleCommand;

        public override async void OnAppearing() {
            var homeItems = await HomeService.GetHomeItems( this, false );
            BuildHomeList( homeItems );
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

        public List<BaseModel> HomeItems {
            get { return _homeItems; }
            set { _homeItems = value; OnPropertyChanged(); }
        }

        public bool IsLoading {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged(); }
        }

        private void BuildHomeList( List<HomeItemModel> homeItems ) {
            var buildMenuList = new List<BaseModel>();
            var menuTitleList = homeItems.Select( x => x.MenuItemModel.Title ).Distinct().ToList();
            foreach( var title in menuTitleList ) {
                buildMenuList.Add( new MenuHeaderItem { Title = title } );
                foreach( var homeItem in homeItems ) {
                    if( homeItem.MenuItemModel.Title == title ) {
                        buildMenuList.Add( homeItem );
                    }
                }
            }
            HomeItems = buildMenuList;
        }

        private async void InvokedRefreshPageCommand() {
            IsLoading = true;
            var homeItems = await HomeService.GetHomeItems( this, true );
            BuildHomeList( homeItems );
            IsLoading = false;
        }

        private async void InvokedGoToArticleDetailsCommand( object obj ) {
            var navigationParameters = new NavigationParameters { { "latestNewObject", obj } };
            await NavigationService.NavigateAsync( nameof( ArticleDetailsPage ), navigationParameters );
        }

        private async void InvokedGoToCommonLineCommand( string url ) {
            var navigationParameters = new NavigationParameters { { "latestNewUrl", url } };
            await NavigationService.NavigateAsync( nameof( DetailsPage ), navigationParameters );
        }

        private void InvokedSaveArticleCommand( HomeItemModel obj ) {
            Device.OpenUri( new Uri( obj.WebUrl ) );
        }
    }
}
