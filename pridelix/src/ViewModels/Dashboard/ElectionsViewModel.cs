/*
 * Loads a list of election results off the UI thread and exposes it to the page as Elections, with
 * IsLoading raised while the fetch runs. Both page appearance and RefreshPageCommand go through
 * LoadElectionOnBackground. That method changes bindable properties only on the main thread,
 * except for the initial IsLoading set, which happens on whatever thread calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Elections;
using pridelix.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard {
    public class ElectionsViewModel : BaseViewModel {
        readonly IElectionService ElectionService;
        private List<string> _elections;
        private bool _isLoading;
        ICommand _refreshPageCommand;

        public ElectionsViewModel( INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService, IFirebaseAnalyticsService analyticsService, IElectionService electionService )
            : base( navigationService, pageDialogService, dialogService, analyticsService ) {
            ElectionService = electionService;
            RefreshPageCommand = new Command( LoadElectionOnBackground );
        }

        public override async void OnAppearing() {
            // The awaited task ends as soon as LoadElectionOnBackground has queued its fetch, so
            // base.OnAppearing runs before the results arrive.
            await Task.Run( () => LoadElectionOnBackground() );
            base.OnAppearing();
        }

        public ICommand RefreshPageCommand {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        public bool IsLoading {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged(); }
        }

        public List<string> Elections {
            get { return _elections; }
            set { _elections = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Returns immediately while the fetch continues on a pool thread. A failure is logged and
        /// not rethrown, and IsLoading is cleared on the main thread whether or not results
        /// arrived.
        /// </summary>
        public void LoadElectionOnBackground() {
            IsLoading = true;
            Task.Run( async () => {
                try {
                var electionsDataList = await ElectionService.GetResultsAsync();
                Device.BeginInvokeOnMainThread( () => Elections = electionsDataList.ToList() );
                OnPropertyChanged();
                } catch( Exception ex ) {
                    LogException( ex );
                } finally {
                    Device.BeginInvokeOnMainThread( () => IsLoading = false );
                }
            } );
        }
    }
}
