/*
 * Loads crosswords and their index from the server, maps them into models, and keeps the puzzle
 * being played together with its saved progress. LoadCrossWordAndResume starts play: it fetches
 * the crossword named in the navigation parameters, builds its word list from the letter and
 * number grids, and reads or creates the cached progress. It then stores the crossword and
 * progress in _crossword and _cache. Most later calls, such as word counts, hints, validation and
 * the status of the open puzzle, read those two fields. Until a crossword has been opened, those
 * calls give empty or default results.
 */
using AutoMapper;
using pridelix.Helpers.CustomExceptions;
using pridelix.Interfaces.Services.Clients;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Utils;
using pridelix.Utils.Enums;
using pridelix.ViewModels.Common;
using Prism.Navigation;
using System;
using System.Linq;
using pridelix.Models.Crosswords;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace pridelix.Services.Crosswords
{
    public class CrosswordsService : ICrosswordsService
    {
        private readonly ICrosswordsClient _crosswordsClient;
        readonly IMapper Mapper;
        readonly IDatabaseService _databaseService;

        // The crossword being played and its progress.
        CrosswordModel _crossword;
        /// <summary>
        /// Saved progress of the open crossword, set by LoadCrossWordAndResume. GetIndexStatus
        /// reads it instead of the database when asked about that same index object.
        /// </summary>
        CrosswordCacheModel _cache;
        /// <summary>
        /// Landing-page index, fetched on first need by GetElementFromIndex and reused afterwards
        /// by this instance.
        /// </summary>
        IEnumerable<CrosswordIndexModel> _index;
        /// <summary>
        /// Static, so ids recorded by SaveIndex are shared by every instance for the life of the
        /// process. Each access takes a lock on the set.
        /// </summary>
        static readonly HashSet<int> AskedForRating = new HashSet<int>();

        public CrosswordsService(ICrosswordsClient crosswordsClient, IMapper mapper, IDatabaseService databaseService)
        {
            _databaseService = databaseService;
            _crosswordsClient = crosswordsClient;
            Mapper = mapper;
        }

        public async Task<CrosswordModel> GetCrosswordsAsync(string date, bool clearCache = false, CancellationToken token = default)
        {
            var crosswordDto = await _crosswordsClient.GetCrosswordsAsync(date, token);

            // A null reply becomes a CrosswordException, so callers such as LoadCrossWordAndResume
            // fail with one exception type.
            if (crosswordDto == null)
            {
                throw new CrosswordException($"Unable to retrieve crossword for date '{date}'. Payload response data was empty.");
            }

            return Mapper.Map<CrosswordModel>(crosswordDto);
        }

        public async Task<IEnumerable<CrosswordIndexModel>> GetCrosswordsIndexAsync(CancellationToken token = default)
        {
            var crosswordIndexDto = await _crosswordsClient.GetCrosswordsIndexAsync(token);

            if (crosswordIndexDto == null)
            {
                throw new CrosswordException("Unable to retrieve crossword index. Payload response data was empty.");
            }

            return Mapper.Map<IEnumerable<CrosswordIndexModel>>(crosswordIndexDto);
        }
        // On failure (no crossword named, no answer from the server) it logs why and gives no crossword.
        public async Task<(CrosswordModel, CrosswordCacheModel, bool)> GetCrossWordAndResume(INavigationParameters parameters)
        {
            try
            {
                return await LoadCrossWordAndResume(parameters);
            }
            catch (Exception ex)
            {
                await Logger.LogErrorAsync($"Crossword not opened: {ex.Message}");
                // Callers must test the first element for null before using the result.
                return (null, null, false);
            }
        }

        async Task<(CrosswordModel, CrosswordCacheModel, bool)> LoadCrossWordAndResume(INavigationParameters parameters)
        {
            // The index must arrive as a CrosswordIndexModel under CrosswordIndexParam. Any other
            // type stored there reads as null and is rejected like a missing key.
            var index = parameters != null && parameters.ContainsKey(CrosswordsPageViewModel.CrosswordIndexParam) ? parameters[CrosswordsPageViewModel.CrosswordIndexParam] as CrosswordIndexModel : null;
            if (index == null)
                throw new CrosswordException("No crossword to open.");

            var crossword = await GetCrosswordsAsync(index.DatePublic);
            crossword.Index = index;
            // The word list is built before the cache is read, because a new cache takes its
            // TotalWords from it.
            crossword.WordList = BuildWordList(crossword);

            // Progress is keyed by the index id as a string; a missing entry starts a fresh cache.
            var cache = await _databaseService.GetItemAsync<CrosswordCacheModel>(index.Id.ToString());
            if (cache == null)
                cache = new CrosswordCacheModel { Id = index.Id.ToString(), TotalWords = crossword.WordList.Count };
            // A cache without Items gets an empty list. Questions and hints are always replaced
            // with those just built rather than kept from the cache.
            cache.Items ??= new List<CrosswordItemsModel>();
            cache.ListQuestions = crossword.WordList;
            cache.Hints = crossword.Hints ?? new List<HintModel>();

            _crossword = crossword;
            _cache = cache;
            // The third value tells whether to resume. It is true only when the cache records a
            // duration above zero, so a fresh cache with 0 gives false.
            return (crossword, cache, cache.CrosswordDuration > 0);
        }

        // The words of the puzzle: each hint starts at its number in the number grid (else at its x/y) and runs right or down
        // over the letter grid until a blank cell. A cell crossed by two words is one item in both words.
        static List<CrossWordList> BuildWordList(CrosswordModel crossword)
        {
            // Missing grids act as empty ones, so a crossword without a letter grid yields no
            // words.
            var letters = crossword.LetterGrid ?? new List<List<string>>();
            var numbers = crossword.NumberGrid ?? new List<List<string>>();
            // Cells already created, keyed by zero-based (row, column), so that crossing words
            // share one object.
            var cells = new Dictionary<(int, int), CrosswordItemsModel>();
            // A cell counts as a letter only inside the grid and when its text is not blank or
            // whitespace. This also ends a word at the grid edge.
            bool IsLetter(int row, int column) => row >= 0 && row < letters.Count && column >= 0 && column < letters[row].Count && !string.IsNullOrWhiteSpace(letters[row][column]);
            (int, int) Start(HintModel hint)
            {
                // The scan goes rows top-down, then columns left to right, and the first number
                // cell whose text equals the hint number wins. If none matches, Ycoor is used as
                // the row and Xcoor as the column.
                for (var row = 0; row < numbers.Count; row++)
                    for (var column = 0; column < numbers[row].Count; column++)
                        if (numbers[row][column] == hint.Number.ToString())
                            return (row, column);
                return (hint.Ycoor, hint.Xcoor);
            }

            var words = new List<CrossWordList>();
            // Horizontal hints come first, each group sorted by number. For a cell crossed by 1
            // across and 2 down, 1 across creates the cell, so the cell keeps that word's number
            // and orientation.
            var hints = (crossword.Hints ?? new List<HintModel>()).OrderBy(h => IsHorizontal(h) ? 0 : 1).ThenBy(h => h.Number);
            foreach (var hint in hints)
            {
                var horizontal = IsHorizontal(hint);
                var (row, column) = Start(hint);
                var word = new CrossWordList
                {
                    WordNumberAssociated = hint.Number.ToString(),
                    Orientation = horizontal ? WordOrientation.Horizontal : WordOrientation.Vertical,
                    Hint = hint,
                    WordPosition = hint.Number
                };
                // Walks from the start until a blank cell or the grid edge; a start on a blank
                // cell gives an empty word.
                while (IsLetter(row, column))
                {
                    // A cell made by an earlier word is reused, so both words hold the same
                    // object.
                    if (!cells.TryGetValue((row, column), out var cell))
                    {
                        // Row and Column are stored one-based while the key stays zero-based, so
                        // grid cell (0, 2) becomes Row 1, Column 3. WordPosition is the zero-based
                        // place in the word that created the cell.
                        cell = new CrosswordItemsModel
                        {
                            Row = row + 1,
                            Column = column + 1,
                            Letter = letters[row][column].Trim().ToUpperInvariant(),
                            Text = string.Empty,
                            HasWord = true,
                            Type = ViewModels.Common.Enums.FieldFontAttributeType.Letter,
                            Border = new CrosswordBorder(),
                            WordNumberAssociated = word.WordNumberAssociated,
                            Orientation = word.Orientation,
                            WordPosition = word.LetterList.Count,
                            NumberOfWord = hint.Number
                        };
                        cells[(row, column)] = cell;
                    }
                    word.LetterList.Add(cell);
                    if (horizontal) column++; else row++;
                }
                // WordLength is set only on cells whose number and orientation match this word, in
                // practice those it created. A shared cell therefore keeps the length of the word
                // that made it first.
                foreach (var cell in word.LetterList.Where(c => c.WordNumberAssociated == word.WordNumberAssociated && c.Orientation == word.Orientation))
                    cell.WordLength = word.LetterList.Count;
                // A hint whose start is not a letter adds no word.
                if (word.LetterList.Count > 0)
                    words.Add(word);
            }
            return words;
        }

        // Right/Left (also Across/Horizontal) run along a row; anything else runs down a column.
        static bool IsHorizontal(HintModel hint) =>
            !string.IsNullOrEmpty(hint.Orientation)
            && (hint.WordOrientation == WordOrientation.Right || hint.WordOrientation == WordOrientation.Left
                || hint.Orientation.StartsWith("A", StringComparison.OrdinalIgnoreCase) || hint.Orientation.StartsWith("H", StringComparison.OrdinalIgnoreCase));

        public async Task<CrosswordIndexModel> GetElementFromIndex(int id)
        {
            // The open crossword's own index object is returned first, so its current status and
            // counts are the ones seen.
            if (_crossword?.Index?.Id == id)
                return _crossword.Index;
            // The index is fetched once. A fetch that throws leaves _index null, so the next call
            // tries again.
            _index ??= await GetCrosswordsIndexAsync();
            // An id not in the index gives null.
            return _index.FirstOrDefault(i => i.Id == id);
        }

        // Keeps the index entry of the crossword in step with the play: in progress, and its words solved so far.
        public Task SetWordToCacheIndex(CrosswordIndexModel index, string wordNumber, string letter)
        {
            // The counts come from the whole word list of the open crossword. For example, 3 of 12
            // words right sets NumberOfCorrectWords to 3 and NumberOfWords to 12.
            if (index != null && _crossword?.WordList != null)
            {
                index.Status = CrosswordStatus.InProgress;
                index.NumberOfCorrectWords = _crossword.WordList.Count(w => w.IsCorrect);
                index.NumberOfWords = _crossword.WordList.Count;
            }
            return Task.CompletedTask;
        }

        // The store review is asked for at most once per crossword.
        public bool NeedToAskForRating(CrosswordIndexModel index)
        {
            // A null index never asks; any other id asks until SaveIndex has recorded it.
            lock (AskedForRating)
                return index != null && !AskedForRating.Contains(index.Id);
        }

        public void SaveIndex(CrosswordIndexModel index)
        {
            if (index == null)
                return;
            // Adding the same id again has no effect, because the set keeps one copy.
            lock (AskedForRating)
                AskedForRating.Add(index.Id);
        }

        // The site has no validation endpoint: the words are compared with the puzzle's answers here.
        // The outer result tells whether the check could run, the inner one whether every word is right.
        public Task<OperationResult<OperationResult<bool>>> GetCrosswordToValidate(CrosswordModel crossword, IEnumerable<CrossWordList> words, List<CrosswordFieldModel> grid, bool validateLocal = false, bool second = false)
        {
            // The words passed in take precedence, and the open crossword's list is used only when
            // words is null. A null crossword with no words gives the Fail result.
            var list = (words ?? crossword?.WordList)?.ToList();
            if (list == null || list.Count == 0)
                return Task.FromResult(OperationResult<OperationResult<bool>>.Fail("The crossword has no words to check."));
            var wrong = list.Where(w => !w.IsCorrect).ToList();
            // The inner message names each wrong word by number followed by H or V, so wrong words
            // 3 across and 5 down give "3H,5V".
            var inner = wrong.Count == 0
                ? OperationResult<bool>.Success(true)
                : new OperationResult<bool> { IsSuccessful = false, Element = false, Message = string.Join(",", wrong.Select(w => $"{w.WordNumberAssociated}{(w.Orientation == WordOrientation.Horizontal ? "H" : "V")}")) };
            return Task.FromResult(OperationResult<OperationResult<bool>>.Success(inner));
        }

        // The hints of the words that are not right yet (none when the check passed).
        public Task<IEnumerable<HintModel>> GetHintsToSet(OperationResult<bool> validation)
        {
            // A null validation, a passed one or no open crossword gives an empty list. Otherwise
            // the hints come from _crossword, not from the words that were validated.
            if (validation == null || validation.IsSuccessful || _crossword?.WordList == null)
                return Task.FromResult(Enumerable.Empty<HintModel>());
            return Task.FromResult<IEnumerable<HintModel>>(_crossword.WordList.Where(w => !w.IsCorrect && w.Hint != null).Select(w => w.Hint).ToList());
        }

        /// <summary>
        /// 0 when no crossword is open.
        /// </summary>
        public Task<int> GetNumberOfWordsCorrect() => Task.FromResult(_crossword?.WordList?.Count(w => w.IsCorrect) ?? 0);

        public async Task<CrosswordStatus> GetIndexStatus(CrosswordIndexModel index)
        {
            if (index == null)
                return CrosswordStatus.NotStarted;
            // Only the very same object as the open crossword's index uses the in-memory cache;
            // any other object, even with an equal id, is looked up in the database.
            var cache = ReferenceEquals(index, _crossword?.Index) ? _cache : await _databaseService.GetItemAsync<CrosswordCacheModel>(index.Id.ToString());
            return StatusOf(cache);
        }

        // The landing badge of a crossword from its saved progress.
        public static CrosswordStatus StatusOf(CrosswordCacheModel cache) =>
            cache == null ? CrosswordStatus.NotStarted
            : cache.IsComplete && cache.IsCorrect ? CrosswordStatus.Solved
            : cache.IsComplete ? CrosswordStatus.Wrong
            : (cache.Items?.Count > 0 || cache.CrosswordDuration > 0) ? CrosswordStatus.InProgress : CrosswordStatus.NotStarted;

        // Already checked after a complete attempt?
        public Task<ValidationResult> IsValidated(CrosswordModel crossword) =>
            Task.FromResult(new ValidationResult { IsSuccessful = crossword != null && _cache != null, IsValidated = _cache?.IsValidated == true, Message = crossword == null ? "No crossword is open." : null });

        /// <summary>
        /// True only when every word is full. An empty word list also gives true, since All holds
        /// over no items.
        /// </summary>
        public Task<bool> Validated(CrosswordModel crossword) => Task.FromResult(crossword?.WordList != null && crossword.WordList.All(w => w.IsFull));

        public Task SetStatus(CrossWordList word)
        {
            // A null word is ignored, and the value returned by SetStatusAndGetBack is discarded.
            word?.SetStatusAndGetBack();
            return Task.CompletedTask;
        }
    }
}
