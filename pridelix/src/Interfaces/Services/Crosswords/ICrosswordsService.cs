using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Prism.Navigation;
using pridelix.Models.Crosswords;
using pridelix.Utils;
using pridelix.Utils.Enums;

namespace pridelix.Interfaces.Services.Crosswords
{
    // The crosswords of the site and the play of the one that is open (implemented by CrosswordsService).
    public interface ICrosswordsService
    {
        /// <summary>
        /// By default the cache is not cleared and no cancellation token is given.
        /// </summary>
        Task<CrosswordModel> GetCrosswordsAsync(string date, bool clearCache = false, CancellationToken token = default);

        Task<IEnumerable<CrosswordIndexModel>> GetCrosswordsIndexAsync(CancellationToken token = default);

        // Loads the crossword named by the navigation parameters, builds its words and reads its saved progress.
        Task<(CrosswordModel, CrosswordCacheModel, bool)> GetCrossWordAndResume(INavigationParameters parameters);

        Task<CrosswordIndexModel> GetElementFromIndex(int id);

        Task SetWordToCacheIndex(CrosswordIndexModel index, string wordNumber, string letter);

        bool NeedToAskForRating(CrosswordIndexModel index);

        void SaveIndex(CrosswordIndexModel index);

        /// <summary>
        /// validateLocal and second both default to false.
        /// </summary>
        Task<OperationResult<OperationResult<bool>>> GetCrosswordToValidate(CrosswordModel crossword, IEnumerable<CrossWordList> words, List<CrosswordFieldModel> grid, bool validateLocal = false, bool second = false);

        /// <summary>
        /// Takes a result of the same type as the inner result of GetCrosswordToValidate.
        /// </summary>
        Task<IEnumerable<HintModel>> GetHintsToSet(OperationResult<bool> validation);

        Task<int> GetNumberOfWordsCorrect();

        Task<CrosswordStatus> GetIndexStatus(CrosswordIndexModel index);

        /// <summary>
        /// IsValidated returns a ValidationResult, while Validated returns a plain bool.
        /// </summary>
        Task<ValidationResult> IsValidated(CrosswordModel crossword);

        Task<bool> Validated(CrosswordModel crossword);

        /// <summary>
        /// Takes a single word rather than the whole crossword.
        /// </summary>
        Task SetStatus(CrossWordList word);
    }
}
