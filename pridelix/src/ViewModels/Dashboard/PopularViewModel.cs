/*
 * Fetches popular articles through IPopularService and turns them into one flat list for the
 * popular page, a header row before each placement group. OnAppearing, also run by
 * RefreshPageCommand, holds the _loading guard while it fetches, passes the result to
 * BuildPopularList, and turns IsLoading off in finally. BuildPopularList replaces
 * PopularListGruoped as a whole, so that setter's change notice redraws the list. A tapped article
 * opens in the web view with its link and title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Popular;
using pridelix.IoC;
using pridelix.Models.Common;
using pridelix.Models.Base;
using pridelix.Models.Popular;
using pridelix.ViewModels.Base;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard
{
    public class PopularViewModel : BaseViewModel
    {
        /// <summary>
        /// Supplies both the fetched sections and LoadOffline, which turns them into the article
        /// rows.
        /// </summary>
        private readonly IPopularService PopularService;
        #region Properties
        ICommand _goToArticleDetailsCommand;
        public ICommand GoToArticleDetailsCommand
        {
            get { return _goToArticleDetailsCommand; }
            private set { _goToArticleDetailsCommand = value; }
        }

        ICommand _refreshPageCommand;
        public ICommand RefreshPageCommand
        {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        public List<PopularModel> PopularList
        {
            get { return _popularList; }
            set { _popularList = value; }
        }

        /// <summary>
        /// Holds GroupHeaderModel rows and article rows together in display order; every assignment
        /// raises a change notice.
        /// </summary>
        public List<BaseModel> PopularListGruoped
        {
            get { return _popularListGruoped; }
            set { _popularListGruoped = value; OnPropertyChanged(); }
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

        List<PopularModel> _popularList;
        List<BaseModel> _popularListGruoped;
        bool _isLoading;
        /// <summary>
        /// Guard against overlapping loads; it is kept apart from the bound IsLoading flag.
        /// </summary>
        bool _loading;
        #endregion

        #region Constructor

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
                var popularSections = await PopularService.FetchPopularAsync();
                BuildPopularList(popularSections);
                // Reset on both paths so later refreshes are not blocked; IsLoading is reset in
                // finally.
                _loading = false;
            }
            catch (Exception ex)
            {
                LogException(ex);
                _loading = false;
            }
            finally { IsLoading = false; }
        }

        private void BuildPopularList(RootPopularModel rootPopularModel)
        {

            try
            {
                // The items come from LoadOffline rather than straight from the fetch result;
                // their Placement is the grouping key.
                var list = PopularService.LoadOffline(rootPopularModel);
                // GroupBy keeps placements in the order they first appear, and items in their
                // original order within each group.
                var groupedList = list.GroupBy(x => x.Placement);

                var model = new List<BaseModel>();
                foreach (var item in groupedList)
                {
                    // Example: placement Featured shows as "TOP 5", and a placement such as
                    // Trending shows as "TRENDING" after ToUpper.
                    var title = item.Key.ToString();
                    if (title == "Featured")
                        title = "Top 5";

                    model.Add(new GroupHeaderModel() { Title = title.ToUpper() });
                    model.AddRange(item.ToList());
                }
                PopularListGruoped = model;
            }
            catch (Exception ex)
            {
                // PopularListGruoped is assigned only at the end, so a failure leaves the earlier
                // list on screen.
                LogException(ex);
            }
        }


        public PopularViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService, IPopularService popularService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            PopularService = popularService;
            GoToArticleDetailsCommand = new Command<object>(InvokedGoToArticleDetailsCommand);
            RefreshPageCommand = new Command(InvokedRefreshPageCommand);

        }
        #endregion

        #region Commands
        /// <summary>
        /// obj must be a PopularModel; its Link and Title go as "Url" and "Title", and a failed
        /// cast or navigation is caught and logged.
        /// </summary>
        private async void InvokedGoToArticleDetailsCommand(object obj)
        {
            try
            {
                var param = new NavigationParameters {
                    { "Url", ((PopularModel)obj).Link },
                    { "Title", ((PopularModel)obj).Title },
                };
                await NavigationService.NavigateAsync(NavigationRoutes.WebviewPage, param);

            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Runs OnAppearing without awaiting it; the _loading guard drops the call while a load is
        /// in progress.
        /// </summary>
        private async void InvokedRefreshPageCommand()
        {
            OnAppearing();
        }
        #endregion
    }
}
