using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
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

        public override async void OnAppearing() {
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

        public void LoadElectionOnBackground() {
            Task.Run( async () => {
                var electionsDataList = await ElectionService.GetElections();
                Elections = electionsDataList.ToList();
                OnPropertyChanged();
            } );
        }
    }
}
