/*
 * Builds the crossword landing list. The constructor keeps the crosswords and database services
 * and four image resources, and navigating to the page calls RefreshPage. LoadCrosswordsAsync
 * fetches the index and merges each crossword's cached progress from the local database into its
 * display fields. It then stores the list and calls RandomizeCrosswordImages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using pridelix.AppResources;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.Services.Crosswords;

namespace pridelix.ViewModels.Common
{
    public partial class CrosswordsLandingPageViewModel
    {
        public CrosswordsLandingPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ICrosswordsService crosswordsService, IDatabaseService databaseService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            _crosswordsService = crosswordsService;
            _databaseService = databaseService;
            _crosswordImages = new List<string> { ImageResources.CrossWordImageOne, ImageResources.CrossWordImageTwo, ImageResources.CrossWordImageThree, ImageResources.CrossWordImageFour };
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            RefreshPage(parameters);
        }

        // The published crosswords, each with the progress saved when it was played.
        async Task LoadCrosswordsAsync()
        {
            var crosswords = (await _crosswordsService.GetCrosswordsIndexAsync()).ToList();
            foreach (var crossword in crosswords)
            {
                // Cache rows are keyed by the crossword id as a string and read one at a time; a
                // missing row gives null, which the lines below read through ?. and ??.
                var cache = await _databaseService.GetItemAsync<CrosswordCacheModel>(crossword.Id.ToString());
                crossword.Status = CrosswordsService.StatusOf(cache);
                // With no cache, cache?.TotalWords > 0 is false, so the index's WordCount is used;
                // a cache holding 12 words shows 12.
                crossword.NumberOfWords = cache?.TotalWords > 0 ? cache.TotalWords : crossword.WordCount;
                crossword.NumberOfCorrectWords = cache?.TotalCorrectWords ?? 0;
                // For 3 correct words out of 12 this reads "3/12".
                crossword.NumberOfWordsFormated = $"{crossword.NumberOfCorrectWords}/{crossword.NumberOfWords}";
                crossword.CrosswordTime = TimeSpan.FromTicks(cache?.CrosswordDuration ?? 0);
                // A zero duration, which includes having no cache, hides the time.
                crossword.ShowTime = crossword.CrosswordTime > TimeSpan.Zero;
                crossword.IsCorrect = cache?.IsCorrect == true;
            }
            _crosswords = crosswords;
            RandomizeCrosswordImages();
        }
    }
}
