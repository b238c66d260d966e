using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using pridelix.Core.Models;
using pridelix.Interfaces.Services.LatestNews;
using pridelix.Models.Base;
using pridelix.Models.LatestNews;
using pridelix.Models.WebPage;
using pridelix.Utils;
using pridelix.ViewModels.Base;
using pridelix.Views.Dashboard.LatestNews;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard {
    public class LatestNewsViewModel : BaseViewModel {
        readonly ILatestNewsService LatestNewsService;
        private bool _isLoading;
        private List<LatestNewModel> _latestNews;
        private List<BaseModel> _latestNewsGruoped;
        ICommand _refreshPageCommand;
        ICommand _goToArticleDetailsCommand;
        ICommand _saveArticleCommand;

        public override async void OnAppearing() {
            var latestNews = await LatestNewsService.GetLatestNewsOnDBAsync();
            BuildLatestNewsList( latestNews );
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

        public List<BaseModel> LatestNewsGruoped {
            get { return _latestNewsGruoped; }
            set { _latestNewsGruoped = value ; OnPropertyChanged(); }
        }

        public List<LatestNewModel> LatestNews {
            get { return _latestNews; }
            set { _latestNews = value; OnPropertyChanged(); }
        }

        private void BuildLatestNewsList( List<LatestNewModel> latestNewsList ) {
            var buildMenuList = new List<BaseModel>();
            var dateList =
                latestNewsList.Select( x => x.MenuNameCssModel ).Distinct().ToList();
            foreach( var item in dateList ) {
                buildMenuList.Add( new MenuHeaderItem { Title = item } );
                foreach( var latestNew in latestNewsList ) {
                    if( latestNew.MenuNameCssModel.Contains( item ) ) {
                        buildMenuList.Add( latestNew );
                    }
                }
            }
            LatestNewsGruoped = buildMenuList;
        }

        private async void InvokedRefreshPageCommand() {
            IsLoading = true;
            var latestNewsList = await LatestNewsService.GetLatestNews( true );
            BuildLatestNewsList( latestNewsList );
            IsLoading = false;
        }

        private async void InvokedGoToArticleDetailsCommand( object obj ) {
            var navigationParameters = new NavigationParameters { { "latestNewObject", obj } };
            await NavigationService.NavigateAsync( nameof( ArticleDetailsPage ), navigationParameters );
        }

        private void InvokedSaveArticleCommand( LatestNewModel obj ) {
            Device.OpenUri( new System.Uri( obj.WebUrl ) );
        }
    }
}
