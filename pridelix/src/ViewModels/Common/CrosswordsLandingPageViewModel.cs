/*
 * Keeps a list of crossword index entries and opens the crossword page for the entry the person
 * picks. Each time the page appears it calls LoadCrosswordsAsync and logs any exception. The image
 * shuffle pairs crosswords with images in random order and publishes the result through the
 * Crosswords property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.Input;
using pridelix.IoC;
using Prism.Navigation;

using pridelix.Helpers;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.ViewModels.Base;

namespace pridelix.ViewModels.Common
{
    public partial class CrosswordsLandingPageViewModel : BaseViewModel
    {
        public const string RefreshPageParam = "RefreshPage";

        readonly ICrosswordsService _crosswordsService;
        readonly IDatabaseService _databaseService;

        List<CrosswordIndexModel> _crosswords;
        List<string> _crosswordImages;

        public override async void Initialize(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Because this is async void, an exception from the load cannot be awaited by the caller,
        /// so it is caught and logged here.
        /// </summary>
        public override async void OnAppearing()
        {
            try
            {
                await LoadCrosswordsAsync();
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        public List<CrosswordIndexModel> Crosswords { get => _crosswords; set => SetProperty(ref _crosswords, value); }

        /// <summary>
        /// The toolkit generates a GoToCrossWordPageCommand from this method, which is why the
        /// class is partial. The tapped entry is passed to the crossword page under
        /// CrosswordIndexParam.
        /// </summary>
        [RelayCommand]
        async Task GoToCrossWordPage(CrosswordIndexModel crossword)
        {
            var navParams = new NavigationParameters()
            {
                { CrosswordsPageViewModel.CrosswordIndexParam, crossword }
            };

            await NavigationService.NavigateAsync(NavigationRoutes.CrosswordsPage, navParams);
        }

        /// <summary>
        /// The page reloads only when the parameters contain the RefreshPageParam key. Its value is
        /// ignored.
        /// </summary>
        void RefreshPage(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(RefreshPageParam))
            {
                OnAppearing();
            }
        }

        void RandomizeCrosswordImages()
        {
            var random = new System.Random();

            // Sorting on a fresh random number for each element gives a different order on each
            // call. ToList builds new lists, so the source fields are not reordered in place.
            var crosswords = _crosswords.OrderBy(c => random.Next()).ToList();

            var images = _crosswordImages.OrderBy(i => random.Next()).ToList();

            // Images are reused in a cycle. With 5 crosswords and 3 images, the indexes run 0, 1,
            // 2, 0, 1.
            for (var idx = 0; idx < crosswords.Count; idx++)
                crosswords[idx].Image = images[idx % images.Count];

            // The list is a new instance, so SetProperty sees a changed value and notifies the
            // view.
            Crosswords = crosswords;
        }
    }
}
