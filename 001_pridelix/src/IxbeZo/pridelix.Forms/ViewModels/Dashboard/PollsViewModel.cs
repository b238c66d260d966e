using Prism;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using pridelix.Constants;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.Polls;
using pridelix.Models.Polls;
using pridelix.Popups;
using pridelix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace pridelix.ViewModels.Dashboard
{
    public class PollsViewModel : BaseViewModel
    {
        #region Fields
        private readonly IPollsService PollsService;
        private readonly ISecureStorageService SecureStorageService;
        #endregion

        #region Properties
        ICommand _goToPollDetailsCommand;
        public ICommand GoToPollDetailsCommand
        {
            get { return _goToPollDetailsCommand; }
            private set { _goToPollDetailsCommand = value; }
        }

        ICommand _refreshPageCommand;
        public ICommand RefreshPageCommand
        {
            get { return _refreshPageCommand; }
            private set { _refreshPageCommand = value; }
        }

        ICommand _saveArticleCommand;

        public ICommand SaveArticleCommand
        {
            get { return _saveArticleCommand; }
            private set { _saveArticleCommand = value; }
        }

        ICommand _showQuicklinksDialogCommand;
        public ICommand ShowQuicklinksDialogCommand
        {
            get { return _showQuicklinksDialogCommand; }
            private set { _showQuicklinksDialogCommand = value; }
        }

        ICommand _selectedFirstQuickLinkCommand;
        public ICommand SelectedFirstQuickLinkCommand
        {
            get { return _selectedFirstQuickLinkCommand; }
            private set { _selectedFirstQuickLinkCommand = value; }
        }

        ICommand _selectedSecondQuickLinkCommand;
        public ICommand SelectedSecondQuickLinkCommand
        {
            get { return _selectedSecondQuickLinkCommand; }
            private set { _selectedSecondQuickLinkCommand = value; }
        }

        public ICommand GoToWebViewCommand { get; set; }
        public ObservableRangeCollection<PollDropdownModel> TopSentateRaces
        {
            get { return _topSentateRaces; }
            set { _topSentateRaces = value; }
        }

        public ObservableRangeCollection<PollDropdownModel> TopGovernorRaces
        {
            get { return _topGovernorRaces; }
            set { _topGovernorRaces = value; }
        }

        public string QuickLinksTitle1
        {
            get { return _quickLinksTitle1; }
            set
            {
                if (_quickLinksTitle1 != value)
                {
                    _quickLinksTitle1 = value;
                    OnPropertyChanged(nameof(QuickLinksTitle1));
                }
            }
        }

        public string QuickLinksTitle2
        {
            get { return _quickLinksTitle2; }
            set
            {
                if (_quickLinksTitle2 != value)
                {
                    _quickLinksTitle2 = value;
                    OnPropertyChanged(nameof(QuickLinksTitle2));
                }
            }
        }

        public ObservableRangeCollection<BasePollModel> Polls
        {
            get { return _polls; }
            set { _polls = value; }
        }

        public List<UnderTitleModel> UnderTitlesOptions
        {
            get { return _underTitlesOptions; }
            set { _underTitlesOptions = value; }
        }

        public List<PollModel> PollsList
        {
            get { return _pollsList; }
            set { _pollsList = value; }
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

        bool _isLoading;
        ObservableRangeCollection<BasePollModel> _polls;
        List<PollModel> _pollsList;
        List<UnderTitleModel> _underTitlesOptions;
        ObservableRangeCollection<PollDropdownModel> _topSentateRaces;
        ObservableRangeCollection<PollDropdownModel> _topGovernorRaces;
        List<QuickLinksModel> _quickLinks;
        string _quickLinksTitle1;
        string _quickLinksTitle2;
        PollDropdownModel _selectedSenateItem;
        PollDropdownModel _selectedGovernorItem;
        #endregion

        #region Constructor

        public override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                IsLoading = true;
                PollsList = await PollsService.GetPollsList();
                var underTitles = await PollsService.GetUnderTitlesList();

                var configuration = await PollsService.GetElectionPollsList();
                var senateList = configuration.ElectionPolls.underTitles[0].polls.Where(x => x.topElection == true).ToList();
                var senateItems = new List<PollDropdownModel>();
                foreach (var item in senateList)
                {
                    var urlParams = item.participantSlug.Split('/');
                    senateItems.Add(new PollDropdownModel() { article = item, Name = $@"{item.participantPerson.person.name.fullName} ({item.participantAffiliation.politicalParties[0].symbolAbbreviation})", Slug = "us-senate", Subject = urlParams[0], Region = urlParams[1] });
                }
                TopSentateRaces.AddRange(senateItems);

                var governorList = configuration.ElectionPolls.underTitles[1].polls.Where(x => x.topElection == true).ToList();
                var governorItems = new List<PollDropdownModel>();
                foreach (var item in governorList)
                {
                    var urlParams = item.participantSlug.Split('/');
                    governorItems.Add(new PollDropdownModel() { article = item, Name = $@"{item.participantPerson.person.name.fullName} ({item.participantAffiliation.politicalParties[0].symbolAbbreviation})", Slug = "governor", Subject = urlParams[0], Region = urlParams[1] });
                }
                TopGovernorRaces.AddRange(governorItems);


                var quickLinks = await PollsService.GetQulickLinks();
                QuickLinksTitle1 = quickLinks.QuickLinks[0].title;
                QuickLinksTitle2 = quickLinks.QuickLinks[1].title;
                BuildPollsList();
                IsLoading = false;
            }
            catch (Exception)
            {
                IsLoading = false;
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void BuildPollsList()
        {
            foreach (var underTitle in UnderTitlesOptions)
            {
                var polls = PollsList.Where(x => x.article.pollUnderTitle != null && x.article.pollUnderTitle.Any(a => a.termId == underTitle.Term.termId.ToString())).ToList();
                var model = new PollsGroupedModel() { groupTitle = underTitle.Term.title, Polls = polls };
                Polls.Add(model);
            }
        }

        public PollsViewModel(IPollsService pollsService)
        {
            PollsService = pollsService;

            UnderTitlesOptions = PollsService.GetUnderTitles();
            TopSentateRaces = new ObservableRangeCollection<PollDropdownModel>();
            TopGovernorRaces = new ObservableRangeCollection<PollDropdownModel>();
            Polls = new ObservableRangeCollection<BasePollModel>();
            GoToPollDetailsCommand = new Command(InvokedGoToPollDetailsCommand);
            RefreshPageCommand = new Command(InvokedRefreshPageCommand);
            SaveArticleCommand = new Command<PollModel>(InvokedSaveArticleCommand);
            GoToWebViewCommand = new AsyncCommand<string>(async (obj) => { await NavigationService.NavigateAsync(PageLabels.WEB_VIEW, new NavigationParameters { { "URL", obj } }); });


            ShowQuicklinksDialogCommand = new Command(() => {
                NavigationService.NavigateAsync(PageLabels.QUICK_POLLS_BOTTOM_SHEET);
                try
                {
                    var quickPollsBottomSheet = ((PrismApplicationBase)PrismApplicationBase.Current).Container.Resolve<QuickPollsBottomSheetViewModel>();

                    quickPollsBottomSheet.TopSentateRaces = TopSentateRaces;
                    quickPollsBottomSheet.TopGovernorRaces = TopGovernorRaces;
            } catch (Exception) { } });

            SelectedFirstQuickLinkCommand = new AsyncCommand(async () =>
            {
                var param = new NavigationParameters {
                    { IDPARAMETER, 23 }
                };
                var result = await NavigationService.NavigateAsync(PageLabels.POLL_DETAILS, param);
            });
            SelectedSecondQuickLinkCommand = new AsyncCommand(async () =>
            {
                var param = new NavigationParameters {
                    { IDPARAMETER, 29 }
                };
                var result = await NavigationService.NavigateAsync(PageLabels.POLL_DETAILS, param);
            });
        }
        #endregion

        #region Commands
        private async void InvokedGoToPollDetailsCommand(object obj)
        {
            var param = new NavigationParameters {
                { IDPARAMETER, int.Parse(obj.ToString()) }
            };

            var result = await NavigationService.NavigateAsync(PageLabels.POLL_DETAILS, param);
        }

        private void InvokedSaveArticleCommand(PollModel obj)
        {
        }

        private async void InvokedRefreshPageCommand()
        {
        }
        #endregion
    }
}
