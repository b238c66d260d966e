/*
 * Runs the play screen of one crossword puzzle. Initialize loads the puzzle and its resume cache
 * from the crosswords service, then builds the questions, hints and grid cells and saves the
 * cache. The grid and list entry handlers record typed letters in the cache's Items list and move
 * focus between cells through the shared _currentRow, _currentColumn, _wordOrientation and
 * _editingWord fields. After each move the handlers check letters and the grid, and when every
 * letter is correct the completion path validates through the service, shows the result dialogs
 * and may ask for a store review. Relay commands switch between the grid, list, hint and settings
 * panels, save settings and control a one-second clock whose ticks are stored in the cache. Most
 * handlers read _crossWord and _crossCacheModel without a null check, so they depend on Initialize
 * having loaded both.
 */
using CommunityToolkit.Mvvm.Input;
using pridelix.CustomEventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Models.Crosswords;
using pridelix.ViewModels.Base;
using pridelix.IoC;
using pridelix.ViewModels.Dialogs;
using Xamarin.Forms;
using pridelix.Utils;
using CommunityToolkit.Mvvm.ComponentModel;
using Prism.Navigation;
using pridelix.Renderers;
using pridelix.Extensions;
using pridelix.Utils.Enums;
using pridelix.Models.Common;
using Xamarin.CommunityToolkit.ObjectModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.Json;
using DryIoc;
using Plugin.StoreReview;
using pridelix.Extensions.CrosswordModelExtensions;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.LocalCache;

namespace pridelix.ViewModels.Common
{
    public partial class CrosswordsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Public key name for a crossword index navigation parameter; Initialize passes the whole
        /// parameter set to GetCrossWordAndResume rather than reading this key itself.
        /// </summary>
        public const string CrosswordIndexParam = "CrosswordIndexParam";
        readonly ICrosswordsService _crosswordsService;
        private readonly ISecureStorageService _secureStorageService;
        private readonly IDatabaseService _databaseService;
        /// <summary>
        /// Crossword definition returned by GetCrossWordAndResume; its WordList feeds grid layout
        /// and its Index identifies the puzzle for rating, status and cache calls.
        /// </summary>
        private CrosswordModel _crossWord;
        /// <summary>
        /// Resume record saved through _databaseService. Its Items list holds one
        /// CrosswordItemsModel per cached letter, keyed by Row, Column, WordNumberAssociated and
        /// Orientation, and navigation code reads and rewrites that list in place; ListQuestions,
        /// Hints, CrosswordDuration and the IsComplete, IsCorrect and IsValidated flags are stored
        /// with it.
        /// </summary>
        private CrosswordCacheModel _crossCacheModel;
        private List<CrosswordFieldModel> _completeCrosswordList;
        /// <summary>
        /// Letters typed through the list view, kept to one entry per row and column by
        /// EntryList_TextChange; ShowHintListCommandExecute copies them into the cache Items, and
        /// CrosswordIsValidated and HideCompleteWrongDialogCommandExecute clear them.
        /// </summary>
        private List<CrosswordItemsModel> _lettersToSaveInCache;
        /// <summary>
        /// Word numbers counted as correct, each added once; the store-review prompt needs at least
        /// a quarter of TotalOfWords here, and CheckCrossWordCommandExecute treats a count equal to
        /// the question count as a fully solved puzzle.
        /// </summary>
        private List<int> _numberOfCorrectWordsToSaveInCache;
        /// <summary>
        /// Cell size for the grid layout, set to 25 each time BuildCrosswordGridData rebuilds the
        /// grid.
        /// </summary>
        private double _fieldSizeGrid;
        private double _fieldSizeList;
        private bool _loadingView;
        /// <summary>
        /// While true, ValidateWordAndFocusNextField returns without recording a letter or moving
        /// focus. That method's finally block resets it to false, Entry_TextChanged recomputes it
        /// from the edited word's progress, and HideCompleteWrongDialogCommandExecute clears it.
        /// </summary>
        private bool _isValidatingCrossword;
        private CrosswordIndexModel _crossWordIndex = null;
        /// <summary>
        /// While false, the validation paths call GetCrosswordToValidate and may open the hint or
        /// complete dialog; once true, ValidateWordAndFocusNextField uses the call form with a
        /// fifth true argument and UpdateIfCrosswordIsComplete skips its validation.
        /// </summary>
        private bool _checkDialogHasDisplayed;
        /// <summary>
        /// Third value returned by GetCrossWordAndResume; when true, Initialize asks StarTimer to
        /// resume the clock.
        /// </summary>
        private bool _timeSaved;
        /// <summary>
        /// The one-second clock. Null means no clock exists: StarTimer or the first recorded letter
        /// creates it, and completion disposes it and sets it back to null. Pausing uses
        /// Change(Timeout.Infinite, Timeout.Infinite), which keeps the instance, so later null
        /// checks do not create a second timer.
        /// </summary>
        Timer _timer = null;
        /// <summary>
        /// [ObservableProperty] makes the toolkit generate a public property (Status,
        /// IsCompleteCrossword and so on) that raises change notifications. Assigning the
        /// underscore field directly, as BuildCrosswordGridData does with _crosswordGrid, changes
        /// the value without notifying bindings.
        /// </summary>
        [ObservableProperty] private CrosswordStatus _status;
        [ObservableProperty] private bool _isCompleteCrossword;
        [ObservableProperty] private bool _isValidated;
        [ObservableProperty] private bool _isCompleteAndCorrect;
        [ObservableProperty] private bool _showCompleteDialog;
        [ObservableProperty] private bool _isCompleteAndWrong;
        [ObservableProperty] private HintModel _hint;
        /// <summary>
        /// Flat cell list, sorted by Row then Column after each rebuild. Cells are found by linear
        /// search on Row and Column. The lookups here allow crossing words to have separate entries
        /// at one position, which is why many of them also filter on WordNumberAssociated and
        /// Orientation.
        /// </summary>
        [ObservableProperty] private List<CrosswordFieldModel> _crosswordGrid;
        /// <summary>
        /// Questions, one per word and orientation, matched to cells and cache items by
        /// WordNumberAssociated plus Orientation; Initialize fills it from the cache's
        /// ListQuestions and CheckCrossWordCommandExecute writes statuses back.
        /// </summary>
        [ObservableProperty] private List<CrossWordList> _wordList;
        /// <summary>
        /// Hint list, loaded only for puzzles whose Crosswordid is not -1; validation highlights
        /// the entries that come before the first hint returned by GetHintsToSet.
        /// </summary>
        [ObservableProperty] private List<HintModel> _hints;
        [ObservableProperty] private bool _isHintsVisible;
        [ObservableProperty] private bool _isGridVisble;
        [ObservableProperty] private bool _isSettingsVisble;
        [ObservableProperty] private bool _autoCheckWord;
        /// <summary>
        /// Holds "cross" or "crunch", as chosen in Initialize; the settings, list and timer code
        /// compare it with "crunch" to apply the rules that depend on unused hints.
        /// </summary>
        [ObservableProperty] private string _crosswordTypeImage;
        [ObservableProperty] private int _crosswordNumber;
        [ObservableProperty] private bool _showCheckButton;
        /// <summary>
        /// StarTimer creates and runs the clock only while this is true; SaveSettingsCommandExecute
        /// stores it in secure storage.
        /// </summary>
        [ObservableProperty] private bool _showCrosswordClock;
        /// <summary>
        /// Elapsed play time; each timer tick adds one second and stores the Ticks value in the
        /// cache's CrosswordDuration.
        /// </summary>
        [ObservableProperty] private TimeSpan _crosswordTime;
        /// <summary>
        /// Set by the view through GridViewLoadedAction; the focus-moving code invokes it with the
        /// entry's font size before it changes the focused cell.
        /// </summary>
        private Action<float> _gridViewLoadedAction;
        private Action<bool> _scrollupAction;
        private int _counter = 0;
        //The user clicked on the same cell and should change the letter orientation
        private bool _isFromTapSameCell = false;
        /// <summary>
        /// Number of the word being filled, compared as a string with WordNumberAssociated
        /// throughout. Zero means no word is chosen: SetBorderColor then matches frames by column
        /// instead of row, and FocusPreviousField first resolves the number from the current cell.
        /// </summary>
        private int _editingWord = 0;
        /// <summary>
        /// Direction in which focus advances after a letter. None halts automatic advance:
        /// ValidateWordAndFocusNextField returns before recording a new letter, and several
        /// branches set None when the next word cannot be determined.
        /// </summary>
        private WordOrientation _wordOrientation = WordOrientation.None;
        //We can tell if the focus on the cell was programmatically (to focus the next word or to original cell) 
        //[if we need to focus the next word please reset this property to false to avoid conflicts]
        bool isFocusProgramatically;
        /// <summary>
        /// When true, FocusNextListField keeps the current position instead of recomputing it from
        /// cached letters; backspace handling and the non-tap branch of
        /// ValidateWordAndFocusNextField reset it.
        /// </summary>
        bool _selectletterFromAutomaticFocus;

        /// <summary>
        /// async void, so the navigation framework does not await it and exceptions from the
        /// service calls never reach the caller. Nothing is built unless both the crossword and its
        /// cache come back non-null; in that case questions, hints, grid and resume record are
        /// prepared before the clock is restored.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            (_crossWord, _crossCacheModel, _timeSaved) = await _crosswordsService.GetCrossWordAndResume(parameters);
            if (_crossWord is not null && _crossCacheModel != null)
            {
                _crossWordIndex = await _crosswordsService.GetElementFromIndex(_crossWord.Index.Id);
                CrosswordNumber = _crossWord.Index.Id;
                // A Crosswordid of -1 marks the "cross" type, which uses questions only; any other
                // id is "crunch" and also loads the cached hints. ToList gives the view model its
                // own list object instead of sharing the cache's list.
                if (_crossWord.Index.Crosswordid == -1)
                {
                    CrosswordTypeImage = "cross";
                    WordList = _crossCacheModel.ListQuestions.ToList();
                }
                else
                {
                    CrosswordTypeImage = "crunch";
                    Hints = _crossCacheModel.Hints.ToList();
                    WordList = _crossCacheModel.ListQuestions.ToList();
                }
                // First estimate of the word count; BuildCrosswordGridData can later replace
                // TotalOfWords with the number of words whose field numbering succeeded.
                TotalOfWords = WordList.Count;
                // _wordList is the backing field that WordList has just set, so the two numbering
                // extensions run on each question before the grid is built from them.
                _wordList.Apply(a => { a.SetVerticalWordNumberAssociated(); a.SetHorizontalWordNumberAssociated(); });
                BuildCrosswordGrid();
                // Index element fetched again after the grid is built; this instance is the one
                // later passed to NeedToAskForRating and SaveIndex.
                _crossWordIndex = await _crosswordsService.GetElementFromIndex(_crossWord.Index.Id);
                if (_crossCacheModel is not null)
                {
                    // The cache is saved once before any input arrives.
                    await _databaseService.SaveItemAsync(_crossCacheModel);
                }
                // CrosswordDuration is stored in ticks of 100 ns, so 900,000,000 ticks restore a
                // clock of 90 seconds. A stored value of zero leaves CrosswordTime at zero.
                if (_crossCacheModel.CrosswordDuration > 0)
                {
                    CrosswordTime = TimeSpan.FromTicks(_crossCacheModel.CrosswordDuration);
                }
                // Even here StarTimer does nothing while the grid is hidden, settings are open,
                // the puzzle is validated or complete, or a crunch puzzle has unused hints.
                if (_timeSaved)
                {
                    StarTimer();
                }
            }
        }

        /// <summary>
        /// Word count used as the base of the 25 percent store-review threshold in
        /// EntryList_TextChange and UpdateIfCrosswordIsComplete.
        /// </summary>
        public int TotalOfWords { get; set; }

        /// <summary>
        /// Write-only: the view hands over its Grid, and each assignment stores it and rebuilds the
        /// grid view, so setting it twice rebuilds twice.
        /// </summary>
        public Grid CrosswordView
        {
            set
            {
                _gridView = value; BuildGridView();
            }
        }

        /// <summary>
        /// Write-only like CrosswordView; each assignment stores the layout and rebuilds the list
        /// view.
        /// </summary>
        public StackLayout CrosswordListView
        {
            set { _listView = value; BuildListView(); }
        }

        public Action<float> GridViewLoadedAction
        {
            set { _gridViewLoadedAction = value; }
        }

        /// <summary>
        /// Set by the view; validation invokes it with true after the service has checked the
        /// guess.
        /// </summary>
        public Action<bool> ScrollupAction
        {
            set { _scrollupAction = value; }
        }

        #region Grid

        /// <summary>
        /// Lays the puzzle out as cells. Row 0 is a header with one empty cell for each
        /// Tick-separator word, at columns 1 to n. Each letter row gets a VerticalWord label cell
        /// followed by its letters shifted one column right, and every row is pushed down by
        /// verticalRow. Example: if the longest Left-separator word has 3 letters, a letter at row
        /// 2, column 4 becomes a cell at row 5, column 5. Max throws InvalidOperationException when
        /// there is no Tick word or no Left word.
        /// </summary>
        private void BuildCrosswordGridData(CrosswordModel crossWord)
        {
            _fieldSizeGrid = 25;
            // All letters of all words, reduced to one per position so that a crossing square
            // yields a single cell (DistinctBy keeps the first word's letter), then grouped by row
            // for the layout loop.
            var pieces = crossWord.WordList.SelectMany(x => x.LetterList).DistinctBy(x => new { x.Row, x.Column }).OrderBy(x => x.Row).GroupBy(x => x.Row);
            var newCrosswordGrid = new List<CrosswordFieldModel>();
            int totalOfWords = 0;

            // Numbers each word in its own direction; only words whose numbering reports success
            // are counted, and that count replaces TotalOfWords.
            foreach (var word in crossWord.WordList)
            {
                OperationResult<bool> setResult;
                if (word.Orientation == WordOrientation.Vertical)
                {
                    setResult = word.SetVerticalFieldWordNumber();
                }
                else
                {
                    setResult = word.SetHorizontalFieldWordNumber();
                }
                if (setResult.IsSuccessful)
                {
                    totalOfWords++;
                }
            }
            this.TotalOfWords = totalOfWords;
            int verticalColumn = crossWord.WordList.Where(x => x.Separator == Common.Enums.Separator.Tick).Max(x => x.LetterList.Count);
            // verticalRow, the length of the longest Left-separator word, is the offset added to
            // every label and letter row below.
            int verticalRow = crossWord.WordList.Where(x => x.Separator == Common.Enums.Separator.Left).Max(x => x.LetterList.Count);
            // Corner cell at row verticalRow, with its column left at the default, empty text and
            // a new border.
            var newWord = new CrosswordFieldModel();
            newWord.Word = new()
            {
                Row = verticalRow,
                Text = string.Empty,
                Border = new CrosswordBorder()
            };

            newCrosswordGrid.Add(newWord);
            
            // Count() in the loop condition runs the Where again on every pass; with three Tick
            // words this adds header cells at columns 1, 2 and 3 of row 0.
            for (int k = 0; k < crossWord.WordList.Where(x => x.Separator == Common.Enums.Separator.Tick).Count(); k++)
            {
                newWord = new CrosswordFieldModel();
                newWord.Word = new()
                {
                    Row = 0,
                    Column = k + 1,
                    Text = string.Empty,
                    Border = new CrosswordBorder()
                };
                newCrosswordGrid.Add(newWord);
            }

            foreach (var crossedRow in pieces)
            {
                // Letters of one row in column order; the label cell takes its text from the
                // leftmost letter's VerticalWordNumber and sits on the shifted row at the default
                // column.
                var letterRow = crossedRow.OrderBy(x => x.Column);
                newWord = new CrosswordFieldModel();
                newWord.Word = new()
                {
                    Type = Common.Enums.FieldFontAttributeType.VerticalWord,
                    Row = crossedRow.Key + verticalRow,
                    Text = letterRow.First().VerticalWordNumber,
                    Border = new CrosswordBorder()
                };
                newCrosswordGrid.Add(newWord);

                foreach (var letter in letterRow)
                {
                    newWord = new CrosswordFieldModel();
                    // Letter cells take the source letter's Letter value as Text and reuse its
                    // border; the one-column shift leaves room for the label cell.
                    newWord.Word = new()
                    {
                        Type = Common.Enums.FieldFontAttributeType.Letter,
                        Row = letter.Row + verticalRow,
                        Column = letter.Column + 1,
                        Text = letter.Letter,
                        Border = letter.Border
                    };
                    newCrosswordGrid.Add(newWord);
                }
            }

            // Sorting by Row then Column gives the order that later grid-order lookups rely on;
            // assigning the field raises no CrosswordGrid change notification.
            _crosswordGrid = newCrosswordGrid.OrderBy(x => x.Word.Row).ThenBy(x => x.Word.Column).ToList();
        }

        /// <summary>
        /// Public entry point that copies cached letters onto the grid and recolors cells by type.
        /// It then rebuilds the grid data and the grid view from _crossWord and resets TotalOfWords
        /// to the question count. It does nothing while _crossWord is null.
        /// </summary>
        public void BuildCrossedWords()
        {
            if (_crossWord is not null)
            {
                var updatedLetters = _crossCacheModel.Items;
                if (updatedLetters is not null)
                {
                    foreach (var updatedWord in updatedLetters)
                    {
                        // Find returns the first cell at that position, so at a crossing only that
                        // entry receives the cached letter; cached positions with no cell are
                        // skipped.
                        var letter = _crosswordGrid.Find(x => x.Word.Row == updatedWord.Row && x.Word.Column == updatedWord.Column);
                        if (letter is not null)
                        {
                            letter.Word.Text = updatedWord.Letter;
                        }
                    }
                }
                // Hint cells and label cells (HorizontalWord, VerticalWord) turn light gray; all
                // other cells turn white.
                foreach (var letters in _crosswordGrid)
                {
                    if (letters.Word.Type == Common.Enums.FieldFontAttributeType.Hint)
                    {
                        letters.Word.BackgroundColor = Color.LightGray;
                        continue;
                    }
                    if (letters.Word.Type != Common.Enums.FieldFontAttributeType.Hint && letters.Word.Type != Common.Enums.FieldFontAttributeType.HorizontalWord && letters.Word.Type != Common.Enums.FieldFontAttributeType.VerticalWord)
                    {
                        letters.Word.BackgroundColor = Color.White;
                    }
                    else
                    {
                        letters.Word.BackgroundColor = Color.LightGray;
                    }
                    // Letter cells may copy background color and word numbers from a matching
                    // vertical or horizontal entry; each search loop stops after at most 10
                    // passes.
                    if (letters.Word.Type == Common.Enums.FieldFontAttributeType.Letter)
                    {
                        bool verticalWord = _crosswordGrid.All(x => x.Word.Column == letters.Word.Column && x.Word.HasWord &&
                                x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated &&
                                x.Word.Orientation == WordOrientation.Vertical);
                        if (verticalWord)
                        {
                            int count = 0;
                            var verticalWordField = _crosswordGrid.FirstOrDefault(x => x.Word.Column == letters.Word.Column && 
                                x.Word.Type == Common.Enums.FieldFontAttributeType.VerticalWord && x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated && 
                                x.Word.Orientation == WordOrientation.Vertical);
                            while (!verticalWordField.Word.HasWord && count < 10)
                            {
                                verticalWordField = _crosswordGrid.FirstOrDefault(x => x.Word.Type == Common.Enums.FieldFontAttributeType.VerticalWord && x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated);
                                    letters.Word.Row--;

                                count++;
                            }
                            
                            letters.Word.BackgroundColor = verticalWordField.Word.BackgroundColor;
                            letters.Word.HorizontalWordNumber = verticalWordField.Word.HorizontalWordNumber;
                            letters.Word.VerticalWordNumber = verticalWordField.Word.VerticalWordNumber;
                            letters.Word.WordNumberAssociated = verticalWordField.Word.WordNumberAssociated;

                        }
                        else
                        {
                            bool horizontalWord = _crosswordGrid.All(x => x.Word.Row == letters.Word.Row && x.Word.HasWord &&
                                x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated &&
                                x.Word.Orientation == WordOrientation.Horizontal);
                            if (horizontalWord)
                            {
                                int count = 0;
                                var horizontalWordField = _crosswordGrid.FirstOrDefault(x => x.Word.Column == letters.Word.Column && x.Word.HasWord && string.IsNullOrEmpty(x.Word.Text) &&
                                x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated &&
                                x.Word.Orientation == WordOrientation.Horizontal);
                                while (!horizontalWordField.Word.HasWord && count < 10)
                                {
                                    horizontalWordField = _crosswordGrid.FirstOrDefault(x => x.Word.Column == letters.Word.Column && 
                                        x.Word.HasWord && x.Word.WordNumberAssociated == letters.Word.WordNumberAssociated &&
                                        x.Word.Orientation == WordOrientation.Horizontal);

                                        letters.Word.Column--;

                                    count++;
                                }
                                
                                letters.Word.BackgroundColor = horizontalWordField.Word.BackgroundColor;
                                letters.Word.HorizontalWordNumber = horizontalWordField.Word.HorizontalWordNumber;
                                letters.Word.VerticalWordNumber = horizontalWordField.Word.VerticalWordNumber;
                                letters.Word.WordNumberAssociated = horizontalWordField.Word.WordNumberAssociated;
                            }
                        }
                    }
                }
                BuildCrosswordGridData(_crossWord);
                BuildGridView();
                TotalOfWords = _wordList.Count;
            }
        }

        /// <summary>
        /// Requests focus on the current cell by setting IsFocused on its model. Non-empty text is
        /// first reassigned as an equal string. A cell that is already focused, or a position with
        /// no cell, is left alone.
        /// </summary>
        private void FocusGridField()
        {
            var cell = _crosswordGrid.Find(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
            if (cell is not null && !cell.Word.IsFocused)
            {
                if (!String.IsNullOrEmpty(cell.Word.Text))
                {
                    cell.Word.Text = string.Join(string.Empty, cell.Word.Text.ToCharArray());
                }
                cell.Word.IsFocused = true;
            }
        }

        /// <summary>
        /// Handles text changes from CrosswordEntryFont cells that carry a VerticalWordNumber. A
        /// number that is not blank selects Vertical, and a blank one such as a single space
        /// selects Horizontal. The matching grid entry takes that orientation when it belongs to
        /// the same word group, and blank word numbers on the entry are filled in from the grid.
        /// </summary>
        private async void EntryField_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is CrosswordEntryFont font)
            {
                if (!string.IsNullOrEmpty(font.Word.VerticalWordNumber))
                {
                    WordOrientation orientation;
                    if (!string.IsNullOrEmpty(font.Word.VerticalWordNumber.Trim()))
                    {
                        orientation = WordOrientation.Vertical;
                    }
                    else
                    {
                        orientation = WordOrientation.Horizontal;
                    }
                    _crosswordGrid.Apply(item =>
                    {
                        bool isTheSameOrientation = item.Word.Orientation == orientation;
                        bool isInTheSameGroup = item.Word.WordNumberAssociated == font.Word.WordNumberAssociated;
                        bool isTheSameColumn = item.Word.Column == font.Word.Column;
                        bool isTheSameRow = item.Word.Row == font.Word.Row;
                        if (isTheSameColumn && isTheSameRow)
                        {
                            if (sender is CrosswordEntryFont fontEntry)
                            {
                                if (!isTheSameOrientation && isInTheSameGroup)
                                {
                                    item.Word.Orientation = orientation;
                                }

                                if (string.IsNullOrEmpty(fontEntry.Word.VerticalWordNumber) && !string.IsNullOrEmpty(item.Word.VerticalWordNumber))
                                {
                                    fontEntry.Word.VerticalWordNumber = item.Word.VerticalWordNumber;
                                }
                                if (string.IsNullOrEmpty(fontEntry.Word.HorizontalWordNumber) && !string.IsNullOrEmpty(item.Word.HorizontalWordNumber))
                                {
                                    fontEntry.Word.HorizontalWordNumber = item.Word.HorizontalWordNumber;
                                }
                            }
                        }
                    });
                    if (sender is CrosswordEntryFont fontEntries)
                    {
                        fontEntries.Word.Orientation = orientation;
                        // ValidateLettersAndWords is awaited before the grid-wide correctness pass
                        // so that the pass sees its results; the cache save is started without
                        // being awaited.
                        await ValidateLettersAndWords();
                        ValidateIsCrosswordGridIsCorrect();
                        SaveCrosswordIntoCahce();
                    }
                }
            }
        }

        /// <summary>
        /// List-view focus step. Unless the last focus was automatic, it moves the current cell
        /// onto the last cached letter of the entry's word, using the letter groups for the current
        /// orientation. It falls back to FocusNextField when there are no cached letters, or,
        /// outside vertical mode, when no group matches. Otherwise it focuses the cell and runs
        /// ValidateWordAndFocusNextField.
        /// </summary>
        private void FocusNextListField(Renderers.CrosswordEntry entry)
        {
            _gridViewLoadedAction?.Invoke((float)entry.FontSize);
            if (!_selectletterFromAutomaticFocus)
            {
                if (_crossCacheModel.Items is not null && _crossCacheModel.Items.Any())
                {
                    // Deferred queries over the cache: the letters of the entry's word grouped by
                    // row and by column. A horizontal word yields one row group and one column
                    // group per letter; a vertical word yields the reverse.
                    var rowLetters = from row in _crossCacheModel.Items
                                     where row.WordNumberAssociated == entry.WordNumberAssociated && row.Orientation == entry.Orientation
                                     group row by row.Row into r
                                     select r;

                    var colLetters = from col in _crossCacheModel.Items
                                     where col.WordNumberAssociated == entry.WordNumberAssociated && col.Orientation == entry.Orientation
                                     group col by col.Column into r
                                     select r;

                    if (_wordOrientation == WordOrientation.Vertical)
                    {
                        if (colLetters.Count() > 0)
                        {
                            var getlastRow = _crosswordGrid.LastOrDefault(y => y.Word.Row == colLetters.Last().Key && y.Word.WordNumberAssociated == entry.WordNumberAssociated && y.Word.Orientation == entry.Orientation);
                            if (getlastRow is not null)
                            {
                                _currentRow = getlastRow.Word.Row;
                                _currentColumn = getlastRow.Word.Column;
                            }
                        }
                        else if (rowLetters.Count() > 0)
                        {
                            var getlastRow = _crosswordGrid.LastOrDefault(y => y.Word.Row == rowLetters.First().Key && y.Word.WordNumberAssociated == entry.WordNumberAssociated && y.Word.Orientation == entry.Orientation);
                            if (getlastRow is not null)
                            {
                                _currentRow = getlastRow.Word.Row;
                                _currentColumn = getlastRow.Word.Column;
                            }
                        }
                    }
                    else
                    {
                        if (rowLetters.Count() > 0)
                        {
                            var getlastRow = _crosswordGrid.LastOrDefault(y => y.Word.Row == rowLetters.Last().Key && y.Word.WordNumberAssociated == entry.WordNumberAssociated && y.Word.Orientation == entry.Orientation);
                            if (getlastRow is not null)
                            {
                                _currentRow = getlastRow.Word.Row;
                                _currentColumn = getlastRow.Word.Column;
                            }
                        }
                        else if (colLetters.Count() > 0)
                        {
                            var getlastRow = _crosswordGrid.LastOrDefault(y => y.Word.Row == colLetters.First().Key && y.Word.WordNumberAssociated == entry.WordNumberAssociated && y.Word.Orientation == entry.Orientation);
                            if (getlastRow is not null)
                            {
                                _currentRow = getlastRow.Word.Row;
                                _currentColumn = getlastRow.Word.Column;
                            }
                        }
                        else
                        {
                            FocusNextField(entry);
                            return;
                        }
                    }
                }
                else
                {
                    FocusNextField(entry);
                    return;
                }
            }
            FocusGridField();

            ValidateWordAndFocusNextField(entry, null);
        }

        /// <summary>
        /// List-view letter handler. It makes the entry the current cell, stores the normalized
        /// first letter through SetWordToCacheIndex and saves the cache. It then refreshes the
        /// matching question's status and tracks letters and correct words for the store-review
        /// prompt.
        /// </summary>
        private async void EntryList_TextChange(Renderers.CrosswordEntry entry, string newValue)
        {
            _currentRow = entry.Row;
            _currentColumn = entry.Column;

            var crossedWord = from cells in _wordList
                              where cells.Word.Equals(entry.WordNumberAssociated, StringComparison.OrdinalIgnoreCase) &&
                              cells.Orientation == entry.Orientation
                              select cells;

            await _crosswordsService.SetWordToCacheIndex(_crossWord.Index, entry.WordNumberAssociated, entry.Text.GetFirstLetterWhenIsNotNullOrEmpty().ToLowerInvariant().FirstCharToUpper());
            await _databaseService.SaveItemAsync(_crossCacheModel);

            var crossedRow = from cells in _crosswordGrid
                              where cells.Word is not null && cells.Word.WordNumberAssociated.Equals(entry.WordNumberAssociated, StringComparison.OrdinalIgnoreCase) &&
                              cells.Word.Orientation == entry.Orientation
                              select cells;

            // crossedWord is a LINQ query and never null; Count() and First() each run it again
            // against _wordList.
            if (crossedWord is not null && crossedWord.Count() > 0)
            {
                var operationResult = crossedWord.First().SetStatusAndGetBack();
                if (!operationResult.IsSuccessful)
                {
                    await Logger.LogErrorAsync(operationResult.Message);
                }
            }

            // Review threshold: a quarter of the words, rounded up. 10 words give ceil(2.5) = 3, 1
            // word gives 1, and 0 words give 0, which skips all the tracking below.
            var twentyFivePercentOfCrossword = Convert.ToInt32(Math.Ceiling((TotalOfWords * 0.25)));

            if (twentyFivePercentOfCrossword > 0)
            {
                // Only a new value of exactly one character counts as a letter entry for the
                // review tally; an empty or longer value does not.
                var checkChanges = newValue is not null && newValue.Length == 1;
                if (_lettersToSaveInCache is not null)
                {
                    // Removing any entry at the same position first keeps one letter per cell, so
                    // retyping a square does not grow the list.
                    var itemToDelete = _lettersToSaveInCache.FirstOrDefault(x => x.Row == _currentRow && x.Column == _currentColumn);
                    if (itemToDelete is not null)
                    {
                        _lettersToSaveInCache.Remove(itemToDelete);
                    }
                    _lettersToSaveInCache.Add(new CrosswordItemsModel { Row = _currentRow, Column = _currentColumn, Letter = entry.Text.GetFirstLetterWhenIsNotNullOrEmpty().ToLowerInvariant().FirstCharToUpper() });

                    // A word number is added only while validating, only when the question reports
                    // IsCorrect, and only if it is not already present. Convert.ToInt32 expects
                    // WordNumberAssociated to be numeric and throws FormatException otherwise.
                    if (checkChanges && _isValidatingCrossword && crossedWord is not null && crossedWord.Count() > 0 && crossedWord.First().IsCorrect
                        && _numberOfCorrectWordsToSaveInCache?.Contains(Convert.ToInt32(entry.WordNumberAssociated)) != true)
                    {
                        (_numberOfCorrectWordsToSaveInCache ??= new List<int>()).Add(Convert.ToInt32(entry.WordNumberAssociated));
                    }
                }
                else
                {
                    _lettersToSaveInCache = new List<CrosswordItemsModel>
                    {
                        new CrosswordItemsModel
                        {
                            Row = _currentRow,
                            Column = _currentColumn,
                            Letter = entry.Text.GetFirstLetterWhenIsNotNullOrEmpty().ToLowerInvariant().FirstCharToUpper()
                        }
                    };
                    if (checkChanges && _isValidatingCrossword && crossedWord is not null && crossedWord.Count() > 0 && crossedWord.First().IsCorrect)
                    {
                        _numberOfCorrectWordsToSaveInCache = new List<int>()
                        {
                            Convert.ToInt32(entry.WordNumberAssociated)
                        };
                    }
                }

                // With 10 words, the third distinct correct word meets the threshold.
                // NeedToAskForRating decides whether to prompt, and SaveIndex runs before
                // RequestReview(false).
                if (checkChanges && _lettersToSaveInCache.Count > 0 &&
                                        _numberOfCorrectWordsToSaveInCache?.Distinct().Count() > 0 &&
                                        twentyFivePercentOfCrossword <= _numberOfCorrectWordsToSaveInCache.Count)
                {
                    if (_crosswordsService.NeedToAskForRating(_crossWordIndex))
                    {
                        _crosswordsService.SaveIndex(_crossWordIndex);
                        await CrossStoreReview.Current.RequestReview(false);
                    }
                }
            }
        }

        /// <summary>
        /// Passes no new letter, so the callee records nothing and skips its forward-advance
        /// branch.
        /// </summary>
        private async void FocusNextField(Renderers.CrosswordEntry entry)
        {
            ValidateWordAndFocusNextField(entry, null);
        }

        /// <summary>
        /// The sender is cast with as, so a sender that is not a CrosswordEntry passes null; the
        /// callee's try/catch logs any resulting exception.
        /// </summary>
        private async void Entry_Focused(object sender, FocusEventArgs e)
        {
            ValidateWordAndFocusNextField(sender as Renderers.CrosswordEntry, null);
        }

        /// <summary>
        /// Central navigation step after a focus or letter event. It returns early while
        /// validating. A tap on the cell that is already focused refocuses within the current word.
        /// Any other call records a one-character newValue in the cache and chooses the next cell
        /// and word by orientation, then validates the edited word's guess with the service, which
        /// may open the hint dialog. Exceptions are logged, and the finally block always clears
        /// _isValidatingCrossword.
        /// </summary>
        private async void ValidateWordAndFocusNextField(Renderers.CrosswordEntry entry, string newValue)
        {
            bool focusNextIfIsFull = false;
            try
            {
                CrosswordFieldModel newWord = null;
                // focusNextIfIsFull is set before the early return: a correct current word lets
                // the advance branch run even when other words in the same orientation exist.
                var word = _wordList.Where(x => x.Orientation == _wordOrientation && x.WordNumberAssociated.Equals(_editingWord.ToString())).FirstOrDefault();
                if (word is not null && word.IsCorrect)
                {
                    focusNextIfIsFull = true;
                }
                // Returning here still runs the finally block, so this call also ends the
                // validating state.
                if (_isValidatingCrossword || IsValidated)
                {
                    return;
                }
                var numberOfWordToVerify = 0;
                var crossedWord = from cells in _wordList
                                  where cells.Word.Equals(_editingWord.ToString()) &&
                                  cells.Orientation == _wordOrientation
                                  select cells;

                // Resets or highlights the previously focused frame before the current one is
                // handled; a null PreviousField makes SetBorderColor return at once.
                SetBorderColor(entry.PreviousField, true);

                // Deferred queries: they read _crossCacheModel.Items again each time they are
                // enumerated, so letters added or removed below change later results. Example:
                // horizontal word 4 with cached letters at row 3, columns 2 to 4, gives one row
                // group (key 3, three letters) and three column groups of one letter each.
                var rowLetters = from row in _crossCacheModel.Items
                                 where row.WordNumberAssociated == _editingWord.ToString() && row.Orientation == _wordOrientation
                                 group row by row.Row into r
                                 select r;

                var colLetters = from col in _crossCacheModel.Items
                                 where col.WordNumberAssociated == _editingWord.ToString() && col.Orientation == _wordOrientation
                                 group col by col.Column into r
                                 select r;
                // Taken when the player tapped the cell that is already focused; entry must be
                // non-null and the cache list must exist.
                if (entry is not null && _isFromTapSameCell && _crossCacheModel.Items is not null)
                {
                    // Finds the first cell of the edited word. If that cell is focused and the
                    // cache holds the entry's letter in the entry's row, it focuses the cell
                    // chosen by predicate; if the letter is not there, it discards every cached
                    // letter of the word in this orientation. It then makes sure the current cell
                    // is focused and resets isFocusProgramatically to false at the end.
                    void GetLetterAndFocusOnIt(IEnumerable<IGrouping<int, CrosswordItemsModel>> letters, Func<CrosswordFieldModel, bool> predicate)
                    {
                        var wordLettersToSelect = letters.Last();

                        newWord = _crosswordGrid.FirstOrDefault(word => word.Word.WordNumberAssociated.Equals(_editingWord.ToString()) && word.Word.Orientation == _wordOrientation);
                        if (newWord is not null && newWord.Word.IsFocused)
                        {
                            var sameLetter = _crossCacheModel.Items.Find(x => x.WordNumberAssociated.Equals(_editingWord.ToString()) && x.Orientation == _wordOrientation &&
                                x.Letter == entry.Text.GetFirstLetterWhenIsNotNullOrEmpty().ToLowerInvariant().FirstCharToUpper() &&
                                x.Row == entry.Row);
                            if (sameLetter is not null)
                            {
                                _ = int.TryParse(entry.WordName, out int wordNumber);
                                var getFirstWord = from nextWord in _wordList
                                                   where nextWord.Word.Equals(wordNumber.ToString()) &&
                                                   nextWord.Orientation == _wordOrientation
                                                   select nextWord;
                                if (getFirstWord is not null && getFirstWord.Count() > 0)
                                {
                                    var newLetters = from row in _crossCacheModel.Items
                                                     where row.WordNumberAssociated == getFirstWord.First().WordNumberAssociated && row.Orientation == getFirstWord.First().Orientation
                                                     group row by row.Row into r
                                                     select r;

                                    newWord = _crosswordGrid.FirstOrDefault(predicate);
                                    if (newWord is not null && !newWord.Word.IsFocused)
                                    {
                                        newWord.Word.IsFocused = true;
                                        isFocusProgramatically = true;
                                    }
                                }
                            }
                            else
                            {
                                _crossCacheModel.Items.RemoveAll(x => x.WordNumberAssociated.Equals(_editingWord.ToString()) && x.Orientation == _wordOrientation);
                            }
                        }

                        var cell = _crosswordGrid.Find(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                        if (cell is not null && !cell.Word.IsFocused)
                        {
                            if (!String.IsNullOrEmpty(cell.Word.Text))
                            {
                                cell.Word.Text = string.Join(string.Empty, cell.Word.Text.ToCharArray());
                            }
                            cell.Word.IsFocused = isFocusProgramatically = true;
                        }

                        isFocusProgramatically = false;
                    }
                    // A row group with more than one letter in the entry's row marks a horizontal
                    // run, and a column group does the same for a vertical run. Both call the
                    // local function with the current-cell predicate; when neither matches,
                    // nothing is refocused.
                    if (rowLetters.Any() && rowLetters.Any(row => row.Key == entry.Row && row.Count() > 1))
                    {
                        GetLetterAndFocusOnIt(rowLetters, cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
                    }
                    else if (colLetters.Any() && colLetters.Any(col => col.Key == entry.Column && col.Count() > 1))
                    {
                        GetLetterAndFocusOnIt(colLetters, cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
                    }
                }
                else
                {
                    // Every call outside the tap branch hides the keyboard and clears the
                    // automatic-focus and same-cell flags before navigating.
                    isFocusProgramatically = false;
                    KeyboardExtensions.HideKeyboard(entry);
                    _selectletterFromAutomaticFocus = false;
                    _isFromTapSameCell = false;

                    if (!string.IsNullOrWhiteSpace(newValue) && newValue.Length == 1)
                    {
                        // Ends the step without recording anything while the orientation is
                        // unresolved.
                        if (_wordOrientation == WordOrientation.None)//In case when the word is not valid but is filling the hole crossword
                        {
                            return;
                        }

                        // The first recorded letter creates the one-second clock if none exists;
                        // this path does not check ShowCrosswordClock or the visibility conditions
                        // that StarTimer applies.
                        if (_timer == null)
                        {
                            _timer = new System.Threading.Timer(TimerCallback, null, (int)TimeSpan.FromSeconds(1).TotalMilliseconds, (int)TimeSpan.FromSeconds(1).TotalMilliseconds);
                        }

                        _isFromTapSameCell = false;

                        var currentLetterRow = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);

                        // When another word crosses the current cell, the letter is also cached
                        // for that word so that both words see it. This copy applies
                        // FirstCharToUpper to newValue as typed, while the edited word's own item
                        // lowercases it first.
                        var fromAnotherWord = _crosswordGrid.Where(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.Orientation != _wordOrientation).ToList();

                        if (fromAnotherWord.Any())
                        {
                            var fromAnotherWordRow = fromAnotherWord.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            if (fromAnotherWordRow is not null)
                            {
                                _crossCacheModel.Items.Add(new CrosswordItemsModel
                                {
                                    Column = _currentColumn,
                                    Row = _currentRow,
                                    Orientation = fromAnotherWordRow.Word.Orientation,
                                    WordPosition = 0,
                                    WordLength = fromAnotherWordRow.Word.WordNumberAssociated.Length,
                                    WordNumberAssociated = fromAnotherWordRow.Word.WordNumberAssociated,
                                    Letter = newValue.FirstCharToUpper()
                                });
                            }
                        }

                        // Removing any item for the same cell, word and orientation before adding
                        // keeps one cached letter per cell for each word.
                        if (_crossCacheModel.Items.Any(x => x.Row == _currentRow && x.Column == _currentColumn && x.WordNumberAssociated.Equals(_editingWord.ToString()) && x.Orientation == _wordOrientation))
                        {
                            _crossCacheModel.Items.RemoveAll(x => x.Row == _currentRow && x.Column == _currentColumn && x.WordNumberAssociated.Equals(_editingWord.ToString()) && x.Orientation == _wordOrientation);
                        }

                        // WordPosition is always 0 here, and WordLength is the number of
                        // characters in the word number: word 7 gives 1 and word 12 gives 2. The
                        // advance test below compares WordPosition + 1 with this WordLength.
                        _crossCacheModel.Items.Add(new CrosswordItemsModel
                        {
                            Column = _currentColumn,
                            Row = _currentRow,
                            Orientation = _wordOrientation,
                            WordPosition = 0,
                            WordLength = _editingWord.ToString().Length,
                            WordNumberAssociated = _editingWord.ToString(),
                            Letter = newValue.ToLower().FirstCharToUpper()
                        });

                        numberOfWordToVerify = _editingWord;
                    }

                    // From here on, focus changes count as programmatic, which makes
                    // SetBorderColor and SetBackgroundcColor announce the cell through VoiceOver.
                    isFocusProgramatically = true;

                    //Letters from initial word
                    var wordLetters = _crossCacheModel.Items.Where(x => x.WordNumberAssociated == _editingWord.ToString() && x.Orientation == _wordOrientation).ToList();

                    //Dimension of the next word
                    var nextOrientation = _crosswordGrid.Where(w => w.Word.Type == Common.Enums.FieldFontAttributeType.HorizontalWord &&
                                            w.Word.Orientation == _wordOrientation &&
                                            w.Word.WordNumberAssociated != _editingWord.ToString());

                    // All items share one word number and OrderBy is a stable sort, so insertion
                    // order is kept and Last() is the most recently cached letter. Last() throws
                    // when the word has no cached letters; the catch block logs that.
                    var wordLettersOrdered = wordLetters.OrderBy(x => x.WordNumberAssociated);
                    // lastWord and isLastLetterOfWordFromCache come from the most recent letter:
                    // its position and its stored word length.
                    int lastWord = wordLettersOrdered.Last().WordPosition;

                    int isLastLetterOfWordFromCache = wordLettersOrdered.Last().WordLength;

                    // Candidate next words are ordered by number as strings, so "10" sorts before
                    // "2".
                    var nextOrientationOrdered = nextOrientation.OrderBy(x => x.Word.WordNumberAssociated);

                    // True only when more than one other word entry with a different orientation
                    // shares the model's cell; a single crossing entry gives a count of 1 and
                    // returns false. A null model throws inside the lambda.
                    bool HasAnotherWordInTheSameCell(CrosswordFieldModel model) => _crosswordGrid.Count(x => x.Word.Column == model.Word.Column &&
                                                        x.Word.Row == model.Word.Row &&
                                                        x.Word.HasWord &&
                                                        x.Word.WordNumberAssociated != model.Word.WordNumberAssociated &&
                                                        x.Word.Orientation != model.Word.Orientation) > 1;

                    // Forward branch. It needs a new letter, plus either a correct current word or
                    // no other candidate words in this orientation, plus either the last cached
                    // letter's position + 1 equalling its stored length or a full question.
                    // Otherwise the else branch steps back one letter.
                    if ((focusNextIfIsFull || !(nextOrientationOrdered is not null && nextOrientationOrdered.Any())) && !string.IsNullOrEmpty(newValue) && (lastWord + 1 == isLastLetterOfWordFromCache || (crossedWord.Any() && crossedWord.First().IsFull)))
                    {
                            int number = 0;
                            bool isLastLetterOfWord = false, isLastLetterOfOrientation = false;
                            int isLastLetterOfWordFromCacheOfSecondaryWord = 0;
                            if (!string.IsNullOrEmpty(newValue))
                            {
                                nextOrientation = _crosswordGrid.Where(w => w.Word.Type == Common.Enums.FieldFontAttributeType.HorizontalWord &&
                                        w.Word.Orientation == _wordOrientation &&
                                        w.Word.WordNumberAssociated != _editingWord.ToString());

                                // With no further words in this orientation, it switches to the
                                // other orientation of the same word number. If that happens at
                                // the word's last letter and the cell is also shared with another
                                // crossing word, it sets None and stops automatic advance.
                                if (!nextOrientation.Any())
                                {
                                    var otherOrientation = _crosswordGrid.Where(w => w.Word.Type == Common.Enums.FieldFontAttributeType.HorizontalWord &&
                                        w.Word.Orientation != _wordOrientation);
                                    if (otherOrientation.Any(x => x.Word.WordNumberAssociated == _editingWord.ToString()))
                                    {
                                        var onlyOrietntationWithSameWordNumber = otherOrientation.Where(x => x.Word.WordNumberAssociated == _editingWord.ToString());
                                        nextOrientation = onlyOrietntationWithSameWordNumber.OrderBy(x => x.Word.WordNumberAssociated);
                                        if (nextOrientation.Any())
                                        {
                                            _wordOrientation = nextOrientation.First().Word.Orientation;
                                            if (wordLettersOrdered.Last().WordPosition + 1 == isLastLetterOfWordFromCache)
                                            {
                                                if (HasAnotherWordInTheSameCell(_crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow)))
                                                {
                                                    _wordOrientation = WordOrientation.None;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Otherwise the next word is the lowest candidate number in
                                    // string order.
                                    var nexWordOrdered = nextOrientation.OrderBy(x => x.Word.WordNumberAssociated);
                                    var nextWordFocus = nexWordOrdered.FirstOrDefault(x => x.Word.WordNumberAssociated != _editingWord.ToString());
                                    if (nextWordFocus is not null)
                                        number = Convert.ToInt32(nextWordFocus.Word.WordNumberAssociated);
                                }

                                // A finished horizontal word looks in the current column for a
                                // VerticalWord label with a number below the edited word; if that
                                // label's question is vertical, focus moves into that vertical
                                // word. int.TryParse guards the int.Parse that follows it.
                                if (wordLettersOrdered.Last().Orientation == WordOrientation.Horizontal && wordLettersOrdered.Last().WordPosition + 1 == isLastLetterOfWordFromCache)
                                {
                                    isLastLetterOfWord = true;
                                    var nextVerticalFields = _crosswordGrid.Where(x => x.Word.Column == _currentColumn && x.Word.Type == Common.Enums.FieldFontAttributeType.VerticalWord);
                                    if (nextVerticalFields.Any())
                                    {
                                        // Labels are searched in grid order, which is row then
                                        // column after a rebuild, so the topmost qualifying label
                                        // wins.
                                        var nextVerticalWordNumber = nextVerticalFields.FirstOrDefault(x => int.TryParse(x.Word.VerticalWordNumber, out _) && int.Parse(x.Word.VerticalWordNumber) < _editingWord);

                                        if (nextVerticalWordNumber is not null)
                                        {
                                            var lettersFromNextVertical = _wordList.Where(w => w.WordNumberAssociated == nextVerticalWordNumber.Word.VerticalWordNumber);
                                            if (lettersFromNextVertical.Any())
                                            {
                                                var firstLetterFromVerticalWord = lettersFromNextVertical.FirstOrDefault();

                                                if (firstLetterFromVerticalWord is not null)
                                                {
                                                    if (firstLetterFromVerticalWord.Orientation == WordOrientation.Vertical)
                                                    {
                                                        number = Convert.ToInt32(nextVerticalWordNumber.Word.VerticalWordNumber);
                                                        _wordOrientation = WordOrientation.Vertical;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            var currentLetter = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                                            // With no lower label, a cell without a vertical
                                            // number stops the advance (number 0, orientation
                                            // None) when its word's first question is vertical and
                                            // longer than one letter.
                                            if (currentLetter is not null && string.IsNullOrEmpty(currentLetter.Word.VerticalWordNumber))
                                            {
                                                var lettersFromNextVertical = _wordList.Where(w => w.WordNumberAssociated == wordLetters.FirstOrDefault().WordNumberAssociated);
                                                if (lettersFromNextVertical.Any())
                                                {
                                                    var firstLetterFromVerticalWord = lettersFromNextVertical.FirstOrDefault();

                                                    if (firstLetterFromVerticalWord is not null)
                                                    {
                                                        if (firstLetterFromVerticalWord.Orientation == WordOrientation.Vertical && firstLetterFromVerticalWord.LetterList.Count > 1)
                                                        {
                                                            number = 0;
                                                            _wordOrientation = WordOrientation.None;
                                                        }
                                                    }

                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // No label in this column: number stays 0, meaning no next
                                        // word was chosen.
                                        number = 0;
                                    }

                                }
                                else if (wordLettersOrdered.Last().Orientation == WordOrientation.Vertical)
                                {
                                    // Vertical word: inspects the cached horizontal letters of the
                                    // same word number. Last() throws when there are none, and the
                                    // catch block logs that.
                                    var secondaryWordLetters = _crossCacheModel.Items.Where(x => x.WordNumberAssociated == wordLettersOrdered.Last().WordNumberAssociated && x.Orientation == WordOrientation.Horizontal);
                                    isLastLetterOfWordFromCacheOfSecondaryWord = secondaryWordLetters.Last().WordLength;
                                    var wordLettersOrderedOfSeconadaryWord = secondaryWordLetters.OrderBy(x => x.WordNumberAssociated);
                                    var secondaryWordLetter = secondaryWordLetters.Last();
                                    var hasSecondaryWord = _crosswordGrid.Any(x => x.Word.Column == secondaryWordLetter.Column &&
                                                        x.Word.Row == secondaryWordLetter.Row &&
                                                        x.Word.HasWord &&
                                                        x.Word.WordNumberAssociated != secondaryWordLetter.WordNumberAssociated &&
                                                        x.Word.Orientation != secondaryWordLetter.Orientation);
                                   
                                    int secondaryWordNumber = 0;
                                    if (!string.IsNullOrEmpty(secondaryWordLetter.WordNumberAssociated))
                                        secondaryWordNumber = Convert.ToInt32(secondaryWordLetter.WordNumberAssociated);

                                    // When the horizontal counterpart is complete and crosses
                                    // another word, number and orientation stay as they are;
                                    // otherwise the same stop rule as for horizontal words
                                    // applies.
                                    if (secondaryWordNumber != 0 && hasSecondaryWord && wordLettersOrderedOfSeconadaryWord.Last().WordPosition + 1 == isLastLetterOfWordFromCacheOfSecondaryWord)
                                    {
                                    }
                                    else
                                    {
                                        var currentLetter = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                                        if (currentLetter is not null && string.IsNullOrEmpty(currentLetter.Word.VerticalWordNumber))
                                        {
                                            var lettersFromNextVertical = _wordList.Where(w => w.WordNumberAssociated == wordLetters.FirstOrDefault().WordNumberAssociated);
                                            var firstLetterFromVerticalWord = lettersFromNextVertical.FirstOrDefault();
                                            if (firstLetterFromVerticalWord is not null)
                                            {
                                                if (firstLetterFromVerticalWord.Orientation == WordOrientation.Vertical && firstLetterFromVerticalWord.LetterList.Count > 1)
                                                {
                                                    number = 0;
                                                    _wordOrientation = WordOrientation.None;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // && binds tighter than ||, so the block runs when a next word number
                            // exists, or when a horizontal word has reached its stored end or the
                            // orientation has turned vertical.
                            if (number != 0 || wordLettersOrdered.Last().Orientation == WordOrientation.Horizontal && (wordLettersOrdered.Last().WordPosition + 1 == isLastLetterOfWordFromCache || _wordOrientation == WordOrientation.Vertical))
                            {
                                // If the entry's own word name equals the chosen number, focus
                                // stays on that number but switches to its horizontal question.
                                int.TryParse(entry.WordName, out int wordNumber);
                                var nextWord = _wordList.Where(x => x.Orientation == _wordOrientation && x.WordNumberAssociated.Equals(number.ToString()));
                                if (wordNumber == number && nextWord is not null && nextWord.Any())
                                {
                                    nextWord = _wordList.Where(x => x.Orientation == WordOrientation.Horizontal && x.WordNumberAssociated.Equals(number.ToString()));
                                    _wordOrientation = WordOrientation.Horizontal;
                                }

                                // Parsing number.ToString() gives back number for every int, so
                                // this condition depends only on nextWord having elements.
                                _ = int.TryParse(number.ToString(), out int nextWordNumber);
                                if (number == nextWordNumber && nextWord is not null && nextWord.Count() > 0)
                                {
                                    var nextWordLetters = _crossCacheModel.Items.Where(x => x.WordNumberAssociated == number.ToString() && x.Orientation == _wordOrientation).ToList();
                                    var nextWordLettersOrdered = nextWordLetters.OrderBy(x => x.WordNumberAssociated);

                                    var wordPosition = 0;
                                    // A finished word starts the next word at position 0; the
                                    // orientation becomes Horizontal, or None when number is 0.
                                    if (isLastLetterOfWord || isLastLetterOfOrientation)
                                    {
                                        isLastLetterOfWord = false;
                                        isLastLetterOfOrientation = false;
                                        _wordOrientation = number == 0 ? WordOrientation.None : WordOrientation.Horizontal;
                                    }
                                    else
                                    {
                                        // In the middle of a word, the next position follows the
                                        // last cached letter. The new orientation depends on that
                                        // letter's direction, whether the question is validated or
                                        // full, and whether the current cell is shared.
                                        wordPosition = wordLettersOrdered.Last().WordPosition + 1;

                                        if (!string.IsNullOrWhiteSpace(newValue) && newValue.Length == 1 && wordLettersOrdered.Last().Orientation == WordOrientation.Vertical)
                                        {
                                            if (_wordOrientation != WordOrientation.None && !crossedWord.First().IsValidated && !crossedWord.First().IsFull && !HasAnotherWordInTheSameCell(_crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow)))
                                            {
                                                if (lastWord == 0)
                                                {
                                                    _wordOrientation = WordOrientation.Horizontal;
                                                }
                                                else
                                                {
                                                    if (wordPosition == isLastLetterOfWordFromCacheOfSecondaryWord)
                                                    {
                                                        _wordOrientation = WordOrientation.Horizontal;
                                                    }
                                                    else if (lastWord == 0)
                                                    {
                                                        _wordOrientation = WordOrientation.Horizontal;
                                                    }
                                                    else
                                                    {
                                                        _wordOrientation = WordOrientation.Vertical;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                wordPosition = 0;
                                                _wordOrientation = WordOrientation.Horizontal;
                                            }
                                        }
                                        else if (!string.IsNullOrWhiteSpace(newValue) && newValue.Length == 1 && wordLettersOrdered.Last().Orientation == WordOrientation.Horizontal)
                                        {
                                            if (_wordOrientation != WordOrientation.None && !crossedWord.First().IsValidated && !crossedWord.First().IsFull && !HasAnotherWordInTheSameCell(_crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow)))
                                            {
                                                if (lastWord == 0)
                                                {
                                                }
                                                else if (wordPosition != isLastLetterOfWordFromCacheOfSecondaryWord && lastWord != 0)
                                                {
                                                    _wordOrientation = WordOrientation.Vertical;
                                                }
                                            }
                                            else
                                            {
                                                wordPosition = 0;
                                            }
                                        }
                                        else
                                        {
                                            _wordOrientation = WordOrientation.Horizontal;
                                        }
                                    }

                                    // If the next word has no cached letters in the chosen
                                    // orientation, its letters in the other orientation are
                                    // checked, and when their last cached position equals length
                                    // minus one the orientation is flipped. The loop breaks on its
                                    // first pass because the orientation here is Horizontal or
                                    // Vertical. Last() throws when that list is empty.
                                    if (_wordOrientation != WordOrientation.None && !crossedWord.First().IsValidated && !crossedWord.First().IsFull && !nextWordLetters.Any())
                                    {
                                        nextWordLetters = _crossCacheModel.Items.Where(x => x.WordNumberAssociated == number.ToString() && x.Orientation == (_wordOrientation == WordOrientation.Horizontal ? WordOrientation.Vertical : WordOrientation.Horizontal)).ToList();
                                        nextWordLettersOrdered = nextWordLetters.OrderBy(x => x.WordNumberAssociated);
                                        if (nextWordLettersOrdered.Last().WordPosition == nextWordLettersOrdered.Last().WordLength - 1)
                                        {
                                            var attempsToSelectWord = 0;
                                            while (attempsToSelectWord < 3)
                                            {
                                                if (_wordOrientation == WordOrientation.Horizontal)
                                                {
                                                    _wordOrientation = WordOrientation.Vertical;
                                                    break;
                                                }
                                                else if (_wordOrientation == WordOrientation.Vertical)
                                                {
                                                    _wordOrientation = WordOrientation.Horizontal;
                                                    break;
                                                }
                                            }
                                            attempsToSelectWord++;
                                        }
                                    }

                                    // Focus target: the next word's first cell in the chosen
                                    // orientation, offset by wordPosition along it. Example: first
                                    // cell at row 4, column 2 with position 3 gives row 7, column
                                    // 2 when vertical and row 4, column 5 when horizontal.
                                    newWord = _crosswordGrid.FirstOrDefault(word => word.Word.Orientation == _wordOrientation && word.Word.WordNumberAssociated == number.ToString());
                                    if (newWord is not null)
                                    {
                                        if (_wordOrientation == WordOrientation.Vertical)
                                        {
                                            _currentRow = newWord.Word.Row + wordPosition;
                                            _currentColumn = newWord.Word.Column;
                                        }
                                        else
                                        {
                                            _currentRow = newWord.Word.Row;
                                            _currentColumn = newWord.Word.Column + wordPosition;
                                        }

                                        _editingWord = number;

                                        newWord.Word.IsFocused = isFocusProgramatically = true;
                                    }
                                    else if (_wordOrientation != WordOrientation.None)
                                    {
                                        _currentColumn = nextWordLettersOrdered.First().Column;
                                        _currentRow = nextWordLettersOrdered.First().Row;
                                        _wordOrientation = nextWordLettersOrdered.First().Orientation;

                                        _editingWord = Convert.ToInt32(nextWordLetters.First().WordNumberAssociated);

                                        newWord = _crosswordGrid.First(cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
                                        newWord.Word.IsFocused = isFocusProgramatically = true;
                                    }
                                }
                                else
                                {
                                    // No next word: up to three attempts to find a neighbouring
                                    // word cell, either the crossing entry at the last letter of a
                                    // horizontal word or the cell to the right for a vertical one.
                                    // A hit takes that cell's position and word number, plus its
                                    // orientation when it differs or the opposite one when it does
                                    // not. A miss flips the orientation, except that it stops when
                                    // number is set and the orientation already equals the first
                                    // candidate's.
                                    var att = 0;
                                    bool wasFocusChanged = false;
                                    CrosswordFieldModel field = null;
                                    while (att < 3 && !wasFocusChanged)
                                    {
                                        if (wordLettersOrdered.Last().Orientation == WordOrientation.Horizontal)
                                        {
                                            var fieldsWithLastLetter = _crosswordGrid.Where(x => x.Word.Row == wordLettersOrdered.Last().Row && x.Word.Column == wordLettersOrdered.Last().Column && x.Word.HasWord);
                                            field = fieldsWithLastLetter.FirstOrDefault(x => x.Word.Orientation != wordLettersOrdered.Last().Orientation && x.Word.HasWord);
                                        }
                                        else
                                        {
                                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == wordLettersOrdered.Last().Row && x.Word.Column == wordLettersOrdered.Last().Column + 1 && x.Word.HasWord);
                                        }

                                        if (field is not null)
                                        {
                                            _currentColumn = field.Word.Column;
                                            _currentRow = field.Word.Row;
                                            if (wordLettersOrdered.Last().Orientation != field.Word.Orientation)
                                            {
                                                _wordOrientation = field.Word.Orientation;
                                            }
                                            else
                                            {
                                                _wordOrientation = wordLettersOrdered.Last().Orientation == WordOrientation.Vertical ? WordOrientation.Horizontal : WordOrientation.Vertical;
                                            }
                                            _editingWord = Convert.ToInt32(field.Word.WordNumberAssociated);
                                            wasFocusChanged = true;
                                        }
                                        else
                                        {
                                            if (number == 0 || _wordOrientation != nextOrientation.First().Word.Orientation)
                                            {
                                                _wordOrientation = _wordOrientation == WordOrientation.Horizontal ? WordOrientation.Vertical : WordOrientation.Horizontal;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }

                                        att++;
                                    }

                                    // Only a cell that carries a word receives focus.
                                    newWord = _crosswordGrid.FirstOrDefault(word => word.Word.Column == _currentColumn && word.Word.Row == _currentRow);

                                    if (newWord is not null && newWord.Word.HasWord)
                                    {
                                        newWord.Word.IsFocused = isFocusProgramatically = true;
                                    }
                                }
                            }
                    }
                    else
                    {
                        // Backward step: unfocuses the old cell and moves to the cached letter at
                        // position lastWord - 1 along the current orientation. Positions above 0
                        // come from items written by CrosswordIsValidated or
                        // ShowHintListCommandExecute; First() throws when that position is absent.
                        if (lastWord > 0)
                        {
                            var cell = _crosswordGrid.Find(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            if (cell is not null && cell.Word.IsFocused)
                            {
                                cell.Word.IsFocused = isFocusProgramatically = false;
                            }
                            if (_wordOrientation == WordOrientation.Horizontal)
                            {
                                _currentColumn = wordLetters.First(w => w.WordPosition == (lastWord - 1)).Column;

                                newWord = _crosswordGrid.First(cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
                                newWord.Word.IsFocused = isFocusProgramatically = true;
                            }
                            else
                            {
                                _currentRow = wordLetters.First(w => w.WordPosition == (lastWord - 1)).Row;

                                newWord = _crosswordGrid.First(cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
                                newWord.Word.IsFocused = isFocusProgramatically = true;
                            }
                        }
                    }

                    // wordLetters was materialized before _editingWord could change, so this
                    // number is the word the letter went into, not the word focus moved to; that
                    // word is the one validated below.
                    numberOfWordToVerify = Convert.ToInt32((from m in wordLetters group m by m.WordNumberAssociated into g orderby g.Key select g.Key).Last());

                    // With an empty cache, the last entry at the current position is refocused.
                    if (_crossCacheModel.Items is null || _crossCacheModel.Items.Count == 0)
                    {
                        var lastElement = _crosswordGrid.Where(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                        if (lastElement.Any())
                        {
                            lastElement.Last().Word.IsFocused = isFocusProgramatically = true;
                        }
                    }
                }

                // In fields, each query-syntax orderby clause becomes a separate OrderBy call.
                // Because the sort is stable, Orientation is the primary key, and
                // WordNumberAssociated, VerticalWordNumber and HorizontalWordNumber break ties in
                // that order. FillCrosswordField failures are logged, not thrown.
                var guess = GetCrosswordFromSelectedWord(numberOfWordToVerify);
                if (guess is not null)
                {
                    var fields = from field in _crosswordGrid
                                 where field.Word.HasWord
                                 orderby field.Word.HorizontalWordNumber
                                 orderby field.Word.VerticalWordNumber
                                 orderby field.Word.WordNumberAssociated
                                 orderby field.Word.Orientation
                                 select field;
                    var operationResult = GridHelper.FillCrosswordField(fields, guess);
                    if (operationResult is not null && !operationResult.IsSuccessful)
                    {
                        await Logger.LogErrorAsync(operationResult.Message);
                    }
                    // Constant true, so the word-list validation always runs.
                    bool validateCrossWordFrom100Percent = true;
                    if (validateCrossWordFrom100Percent)
                    {
                        var wordList = await BuildCrosswordWordList(_crossWord, guess);
                        if (wordList is not null && guess.Count() > 0)
                        {
                            if (_checkDialogHasDisplayed is false)
                            {
                                List<CrosswordFieldModel> crosswordGrid = _crosswordGrid.ToList();
                                // First validation flow: a service failure is only logged. On
                                // success, the hints returned by GetHintsToSet highlight every
                                // hint listed before the first returned one, and the hint dialog
                                // opens. Example: if the first returned hint is at index 2 of
                                // _hints, indexes 0 and 1 are highlighted; a number that is not in
                                // _hints gives IndexOf -1, and Take(-1) highlights none.
                                var result = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, crosswordGrid, false);
                                if (!result.IsSuccessful)
                                {
                                    await Logger.LogErrorAsync(result.Message);
                                }
                                else
                                {
                                    var hintList = await _crosswordsService.GetHintsToSet(result.Element);
                                    if (hintList.Count() > 0)
                                    {
                                        if (_hints is not null)
                                        {
                                            var hintsToAdd = _hints.Take(_hints.IndexOf(_hints.FirstOrDefault(x => x.Number == hintList.FirstOrDefault().Number)));
                                            foreach (var item in hintsToAdd)
                                                item.ShowHintHighliter = true;
                                        }

                                        await NavigationService.NavigateAsync(NavigationRoutes.CrosswordHintDialog, new NavigationParameters { { CrosswordHintDialogViewModel.HintParam, hintList.Select(x => x.Hint).ToArray() } });
                                    }
                                    _scrollupAction?.Invoke(true);
                                }
                            }
                            else
                            {
                                // Second flow: the validation call runs twice, the second time
                                // with an extra true argument, and only the second result is
                                // checked.
                                List<CrosswordFieldModel> crosswordGrid = _crosswordGrid.ToList();
                                await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, crosswordGrid, false);
                                var result = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, crosswordGrid, false, true);
                                if (!result.IsSuccessful)
                                {
                                    await Logger.LogErrorAsync(result.Message);
                                }
                                _scrollupAction?.Invoke(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace is not kept.
                await Logger.LogErrorAsync(ex.Message);
            }
            finally
            {
                _isValidatingCrossword = false;
            }
        }

        /// <summary>
        /// Colors a frame whose BindingContext parses as an int index. With no edited word the
        /// index is compared with the current column, otherwise with the current row. A match turns
        /// the frame green, focuses the current cell unless isWordSelected is set, reapplies the
        /// background rules and, for programmatic focus, speaks a fixed phrase. Any other frame,
        /// including one with a non-numeric context, gets a gray border on white. Example: no word
        /// chosen, current column 3, frame bound to 3 gives green.
        /// </summary>
        private void SetBorderColor(Frame frame, bool updateBackgroundColor = false, bool isWordSelected = false)
        {
            if (frame is null)
            {
                return;
            }
            if (frame is not null && frame.BindingContext is not null && int.TryParse(frame.BindingContext.ToString(), out int index))
            {
                int selectedIndex = _editingWord is 0 ? _currentColumn : _currentRow;
                if (index == selectedIndex)
                {
                    var newWord = _crosswordGrid.Find(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                    if (newWord is not null)
                    {
                        frame.BorderColor = Color.Green;
                        frame.BackgroundColor = Color.Green;
                        if (!isWordSelected)
                        {
                            newWord.Word.IsFocused = true;
                        }
                        SetBackgroundcColor(frame, newWord, null);
                    }
                    if (isFocusProgramatically)
                    {
                        VoiceOver(frame, "Usted está aquí, palabra escogida");
                    }
                    return;
                }
            }
            frame.BorderColor = Color.Gray;
            frame.BackgroundColor = Color.White;
        }

        /// <summary>
        /// Sets a frame's background for a cell. Hint cells turn light gray. Otherwise the current
        /// cell is colored, after any crossing entry or crossing question of a correct edited word.
        /// Programmatic focus overrides this with light gray and speaks the text, or the answer
        /// letter when the text is empty, and a typed letter that differs from the answer selects
        /// the word field again. Frame and BindingContext must be non-null, because ToString on a
        /// null context throws.
        /// </summary>
        private void SetBackgroundcColor(Frame frame, CrosswordFieldModel fieldModel, string letterAddedByUser, bool isWordSelected = false)
        {
            // Local helper: letter cells start white and, with AutoCheckWord on, turn
            // SolvedWordColor once every cell of the line under the current position matches its
            // answer by first letter, ignoring case. Non-letter cells are light gray. A
            // letterAddedByUser is written back to the model after lowercasing and
            // FirstCharToUpper.
            void ApplyBackgroundColor(CrosswordFieldModel fieldModel)
            {
                if (fieldModel is not null)
                {
                    if (fieldModel.Word.Type == Common.Enums.FieldFontAttributeType.Letter)
                    {
                        var currentRow = _currentRow;
                        var currentColumn = _currentColumn;
                        // Letter lists of the questions that share either word number with the
                        // cell, ordered by WordOrientationNumber.
                        var letters = from crossedWord in _wordList
                                      where crossedWord.HorizontalWordNumber.Equals(fieldModel.Word.HorizontalWordNumber) || crossedWord.VerticalWordNumber.Equals(fieldModel.Word.VerticalWordNumber)
                                      orderby crossedWord.WordOrientationNumber
                                      select crossedWord.LetterList;

                        var wordLetter = letters.FirstOrDefault(x => x.Any(x => x.Row == currentRow && x.Column == currentColumn));
                        var fromAnotherWord = letters.Any(x => x.Any(x => x.Row == currentRow && x.Column == currentColumn)) && (fieldModel.Word.HorizontalWordNumber == _editingWord.ToString() || fieldModel.Word.VerticalWordNumber == _editingWord.ToString());

                        frame.BackgroundColor = Color.White;
                        if (wordLetter is not null && wordLetter.Any())
                        {
                            var count = 0;
                            var newLetters = new List<CrosswordItemsModel>(wordLetter.ToList());
                            // Moves the lookup row upward until a letter list contains the
                            // position, giving up after 5 passes.
                            while (!newLetters.Exists(x => x.Row == currentRow && x.Column == currentColumn))
                            {
                                if (newLetters.All(x => x.Column > 1))
                                {
                                    if (newLetters.Any(x => x.Row == currentRow && x.Column > 1))
                                    {
                                        currentRow--;
                                    }

                                }

                                newLetters = letters.FirstOrDefault(x => x.Any(x => x.Row == currentRow && x.Column == currentColumn || x.Column == currentColumn));
                                count++;
                                if (count == 5)
                                {
                                    break;
                                }
                            }
                        }

                        var currentLetters = letters.FirstOrDefault(x => x.Any(x => x.Row == currentRow && x.Column == currentColumn || x.Column == currentColumn));

                        var currentLetter = from row in letters
                                            from letterItem in row
                                            where (letterItem.Column == currentColumn && letterItem.Row == currentRow) ||
                                            letterItem.Letter.Equals(frame.GetLetterNormalized(), StringComparison.OrdinalIgnoreCase)
                                            select letterItem;

                        if (AutoCheckWord && currentLetters is not null && currentLetter.Any())
                        {
                            var lettersInLine = _wordOrientation == WordOrientation.Vertical ? currentLetter.Where(x => x.Column == currentColumn).Distinct().OrderBy(x => x.Column) :
                                                                                            currentLetter.Where(x => x.Row == currentRow).Distinct().OrderBy(x => x.Row);

                            var cellsOfLine = from gridCell in _crosswordGrid
                                     from lineLetter in lettersInLine.Distinct().OrderBy(x => x.WordNumberAssociated)
                                     where ((gridCell.Word.Row == lineLetter.Row && gridCell.Word.Column == lineLetter.Column && lineLetter.Orientation == WordOrientation.Horizontal) ||
                                     (gridCell.Word.Row == lineLetter.Row && gridCell.Word.Column == lineLetter.Column && lineLetter.Orientation == WordOrientation.Vertical)) &&
                                     gridCell.Word.Type == Common.Enums.FieldFontAttributeType.Letter
                                     select gridCell;

                            var lettersToMach = cellsOfLine.Where(x => x.Word.Text.GetFirstLetterWhenIsNotNullOrEmpty().Equals(x.Word.Letter.GetFirstLetterWhenIsNotNullOrEmpty(), StringComparison.OrdinalIgnoreCase));

                            bool lettersAreRight;
                            if (_wordList.First(x => (x.HorizontalWordNumber.Equals(fieldModel.Word.HorizontalWordNumber) || x.VerticalWordNumber.Equals(fieldModel.Word.VerticalWordNumber)) && x.Orientation == fieldModel.Word.Orientation).Equals(fieldModel.Word.Word))
                            {
                                lettersAreRight = lettersToMach.Count() == cellsOfLine.Count();
                            }
                            else
                            {
                                lettersAreRight = lettersToMach.Count() == cellsOfLine.Count(x => x.Word.HasWord);
                            }

                            frame.BackgroundColor = lettersAreRight ? SolvedWordColor : Color.White;
                        }
                    }
                    else
                    {
                        frame.BackgroundColor = Color.LightGray;
                    }
                    if (!string.IsNullOrEmpty(letterAddedByUser))
                    {
                        fieldModel.Word.Text = letterAddedByUser.ToLower().FirstCharToUpper();
                    }
                }
            }

            int.TryParse(frame.BindingContext.ToString(), out int index);

            if (fieldModel.Word.Type == Common.Enums.FieldFontAttributeType.Hint)
            {
                frame.BackgroundColor = Color.LightGray;
                return;
            }

            var newWord = _crosswordGrid.Find(cell => cell.Word.Row == _currentRow && cell.Word.Column == _currentColumn);
            if (newWord is not null)
            {
                var wordChosen = _wordList.Where(x => x.Orientation == _wordOrientation && x.WordNumberAssociated.Equals(_editingWord.ToString())).ToList();

                // When the edited word is correct and another word crosses the current cell, that
                // crossing entry is recolored first so that its solved state shows too.
                if (wordChosen.Any(x => x.IsCorrect) && _crosswordGrid.Count(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow && x.Word.HasWord && x.Word.WordNumberAssociated != _editingWord.ToString() && x.Word.Orientation != _wordOrientation) > 0)
                {
                    ApplyBackgroundColor(_crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow && x.Word.WordNumberAssociated != _editingWord.ToString() && x.Word.Orientation != _wordOrientation));
                }
                // Same rule for questions: a correct horizontal word also recolors the vertical
                // entry linked to it by HorizontalWordNumber, and a correct vertical word recolors
                // the horizontal entry linked to it by VerticalWordNumber.
                if (wordChosen.Any(x => x.IsCorrect) && _wordOrientation == WordOrientation.Horizontal)
                {
                    var wordFromVertical = _wordList.Where(x => x.Orientation == WordOrientation.Vertical && x.HorizontalWordNumber == _editingWord.ToString()).ToList();
                    if (wordFromVertical.Any(x => x.IsCorrect))
                    {
                        var editingWord = _crosswordGrid.FirstOrDefault(x => x.Word.Orientation == WordOrientation.Vertical && x.Word.HorizontalWordNumber == _editingWord.ToString());
                        if (editingWord is not null)
                        {
                            ApplyBackgroundColor(editingWord);
                        }
                    }
                }

                if (wordChosen.Any(x => x.IsCorrect) && _wordOrientation == WordOrientation.Vertical)
                {
                    var wordFromHorizontal = _wordList.Where(x => x.Orientation == WordOrientation.Horizontal && x.VerticalWordNumber == _editingWord.ToString()).ToList();
                    if (wordFromHorizontal.Any(x => x.IsCorrect))
                    {
                        var editingWord = _crosswordGrid.FirstOrDefault(x => x.Word.Orientation == WordOrientation.Horizontal && x.Word.VerticalWordNumber == _editingWord.ToString());
                        if (editingWord is not null)
                        {
                            ApplyBackgroundColor(editingWord);
                        }
                    }
                }

                ApplyBackgroundColor(newWord);
                if (isFocusProgramatically)
                {
                    frame.BackgroundColor = Color.LightGray;
                    VoiceOver(frame, (String.IsNullOrEmpty(fieldModel.Word.Text))? fieldModel.Word.Letter : fieldModel.Word.Text);
                }
                if (!string.IsNullOrEmpty(fieldModel.Word.Letter) && !string.IsNullOrEmpty(fieldModel.Word.Text))
                {
                    // Compares first letters only, ignoring case; a mismatch selects the word
                    // field again.
                    if (!fieldModel.Word.Letter.GetFirstLetterWhenIsNotNullOrEmpty().Equals(fieldModel.Word.Text.ToLower().GetFirstLetterWhenIsNotNullOrEmpty(), StringComparison.OrdinalIgnoreCase))
                    {
                        SelectWordField(frame, true);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only when the event reports that the backspace was applied; clearing the
        /// automatic-focus flag makes the backward move count as driven by the user.
        /// </summary>
        private void Entry_OnBackspace(object sender, CrosswordEventArgs e)
        {
            if (e.IsBackSpaceActionApplied)
            {
                _selectletterFromAutomaticFocus = false;
                FocusPreviousField(e);
            }
        }

        /// <summary>
        /// Despite its name, this clears focus from the current cell; it is the counterpart of
        /// FocusGridField and also rewrites the cell's text first.
        /// </summary>
        private void FocusPreviousField()
        {
            var cell = _crosswordGrid.Find(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
            if (cell is not null && cell.Word.IsFocused)
            {
                if (!String.IsNullOrEmpty(cell.Word.Text))
                {
                    cell.Word.Text = string.Join(string.Empty, cell.Word.Text.ToCharArray());
                }
                cell.Word.IsFocused = false;
            }
        }

        /// <summary>
        /// Moves one column left while the column is above 1. At the left edge it makes up to three
        /// attempts: a vertical word cell above row 1 moves focus one row up and one column right;
        /// otherwise it steps one row up in horizontal mode or one column left in vertical mode,
        /// realigns to the cell found before the step, and switches orientation at the top or left
        /// border. forceToRemoveCurrentWord turns a vertical cell horizontal. When att reaches 3,
        /// the orientation is set to None.
        /// </summary>
        private void FocusPreviousColumn(bool forceToRemoveCurrentWord = false)
        {
            if (_currentColumn > 1)
            {
                _currentColumn = _currentColumn - 1;
                FocusPreviousField();
            }
            else
            {
                var att = 0;
                bool wasFocusChanged = false;
                while (att < 3 && !wasFocusChanged)
                {
                    var field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord);
                    if (att == 0)
                    {
                        if (field is not null && field.Word.Orientation is not WordOrientation.None)
                        {
                            if (field.Word.Orientation == WordOrientation.Vertical && _currentRow - 1 is not 0)
                            {
                                _currentColumn = field.Word.Column + 1;
                                _currentRow = field.Word.Row - 1;
                            }

                            wasFocusChanged = true;
                        }
                        else
                        {
                            if (forceToRemoveCurrentWord)
                            {
                                if (field is not null && field.Word.Orientation is WordOrientation.Vertical)
                                {
                                    _wordOrientation = field.Word.Orientation = WordOrientation.Horizontal;
                                }
                            }

                            // A failed first attempt sets att to 1, so the step block below runs
                            // in the same pass.
                            att = 1;
                        }
                    }

                    if (att > 0)
                    {
                        field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord);
                        bool isHorizontal = _wordOrientation == WordOrientation.Horizontal;

                        if (isHorizontal)
                            _currentRow -= 1;
                        else
                            _currentColumn -= 1;

                        if (field is not null && field.Word.Orientation is not WordOrientation.None)
                        {
                            if (isHorizontal)
                            {
                                if (_currentRow - 1 is not 0)
                                {
                                    _currentRow = field.Word.Row - 1;
                                }
                                else if (field.Word.Orientation is WordOrientation.Horizontal)
                                {
                                    _wordOrientation = WordOrientation.Vertical;
                                    _currentRow = field.Word.Row;
                                }
                                _currentColumn = field.Word.Column + 1;
                            }
                            else
                            {
                                if (_currentColumn - 1 is not 0)
                                {
                                    _currentColumn = field.Word.Column - 1;
                                }
                                else if (field.Word.Orientation is WordOrientation.Vertical)
                                {
                                    _wordOrientation = WordOrientation.Horizontal;
                                    _currentColumn = field.Word.Column;
                                }
                                _currentRow = field.Word.Row + 1;
                            }

                            wasFocusChanged = true;
                        }
                    }

                    att++;
                }

                if (att == 3)
                {
                    _wordOrientation = WordOrientation.None;
                }
            }
        }

        /// <summary>
        /// Grid letter handler. It settles _wordOrientation in three stages: keep the edited word's
        /// cached orientation when a letter at position 1 exists; otherwise derive it from the
        /// current cell's cached letters; otherwise take it from the single word entry at the
        /// current cell. While validating it recomputes _isValidatingCrossword. It then recolors,
        /// checks letters and the grid, saves the cache and starts the clock if none exists.
        /// </summary>
        private async void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is Renderers.CrosswordEntry entry)
            {
                EntryField_OnTextChanged(entry);

                var getAllLetters = _crossCacheModel.Items;

                // getAllLetters refers to the live Items list, not a copy, so later edits to the
                // cache show up here.
                bool preserveOrientation = (getAllLetters != null && getAllLetters.Any(x => x.WordNumberAssociated == _editingWord.ToString() && x.WordPosition == 1));
                WordOrientation editingOrientation = WordOrientation.None;
                if (preserveOrientation)
                {
                    //No override orientation previously set
                    if (_wordOrientation == WordOrientation.None)
                    {
                        _wordOrientation = getAllLetters.First(x => x.WordNumberAssociated == _editingWord.ToString() && x.WordPosition == 1).Orientation;
                    }
                }
                else
                {
                    var current = getAllLetters?.Where(x => x.Row == _currentRow && x.Column == _currentColumn && x.WordNumberAssociated == _editingWord.ToString()).ToList() ?? new List<CrosswordItemsModel>();
                    if (current.Any())
                    {
                        var orientations = from orient in current
                                           group orient by orient.Orientation into r
                                           select r;
                        if (orientations is not null && orientations.Any())
                        {
                            // Only a single orientation group is used. When its highest position
                            // equals length minus one, the word is finished and editing switches
                            // to the other orientation: with WordLength 5, position 4 flips the
                            // orientation and position 2 keeps it.
                            if (orientations.Count() < 2)
                            {
                                var lastLetter = orientations.First().OrderByDescending(x => x.WordPosition).FirstOrDefault();
                                if (lastLetter is not null && lastLetter.WordPosition == lastLetter.WordLength - 1)
                                {
                                    if (lastLetter.Orientation == WordOrientation.Horizontal)
                                    {
                                        editingOrientation = WordOrientation.Vertical;
                                    }
                                    else if (lastLetter.Orientation == WordOrientation.Vertical)
                                    {
                                        editingOrientation = WordOrientation.Horizontal;
                                    }
                                }
                                else if (lastLetter is not null)
                                {
                                    editingOrientation = lastLetter.Orientation;
                                }
                            }
                        }
                        
                    }
                } 
                //the orientation was None, then try set to horizontal or vertical whatever it will be successfull
                {
                    //Not override orientation was previously set
                    if (_wordOrientation == WordOrientation.None && editingOrientation == WordOrientation.None)
                    {
                        // The braces around this form a plain block that runs after either branch
                        // above; when both orientations are still None, a single word entry at the
                        // cell supplies the orientation.
                        var currentField = _crosswordGrid.Where(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord).ToList();
                        if (currentField.Count() == 1)
                        {
                            _wordOrientation = currentField.FirstOrDefault().Word.Orientation;
                        }
                    }
                }

                if (_isValidatingCrossword)
                {
                    // When the last cached letter reaches the end of the first item's word,
                    // validation continues in the first item's orientation. Otherwise the flag
                    // stays on only when the edited word's last letter is reached, or, with no
                    // matching question, when the entry holds at most one character after
                    // trimming.
                    if (getAllLetters is not null && getAllLetters.Count() > 0 && getAllLetters.Last().WordPosition >= (getAllLetters.FirstOrDefault().WordLength - 1))
                    {
                        _wordOrientation = getAllLetters.FirstOrDefault().Orientation;
                    }
                    else if (getAllLetters is not null)
                    {
                        CrosswordItemsModel lastelement = null;
                        var word = _wordList.FirstOrDefault(x => x.Orientation == editingOrientation && x.WordNumberAssociated.Equals(_editingWord.ToString()));
                        if (word is not null && word.LetterList is not null)
                        {
                            lastelement = getAllLetters.Count() == 1 ? getAllLetters.FirstOrDefault() : word.LetterList.Last();
                            this._isValidatingCrossword = lastelement.WordPosition + 1 == word.LetterList.Count;
                        }
                        else
                        {
                            this._isValidatingCrossword = entry.Text.Trim().Length == 1 || entry.Text.Trim().Length == 0;
                        }

                        if (_isValidatingCrossword)
                        {
                            _wordOrientation = lastelement.Orientation;
                        }
                    }
                }
                SetBackgroundcColor(entry.PreviousField, entry.Word, entry.Text, string.IsNullOrEmpty(entry.Text));
                // ValidateLettersAndWords is awaited before the grid pass; the save that follows
                // is not awaited.
                await ValidateLettersAndWords();
                ValidateIsCrosswordGridIsCorrect();
                SaveCrosswordIntoCahce();
                if (_timer == null)
                {
                    StarTimer();
                }
            }
        }

        /// <summary>
        /// Backspace navigation. With cached letters, it resolves the edited word from the current
        /// cell if needed and takes that word's orientation from its first cached letter. It then
        /// steps one cell back along the current orientation and keeps moving back, up to 10 times,
        /// until it finds a cell of the right word and orientation, stopping at column 1. Without
        /// cached letters it focuses the current cell or steps back from it. It always ends by
        /// calling EntryField_OnBackspace.
        /// </summary>
        private void FocusPreviousField(CrosswordEventArgs e)
        {
            var frame = e.CrosswordFrame;
            _gridViewLoadedAction?.Invoke((float)frame.GetMainCrosswordEntryFont().FontSize);

            if (frame is not null && frame.BindingContext is not null)
            {
                if (_crossCacheModel is not null && _crossCacheModel.Items is not null && _crossCacheModel.Items.Count() > 0)
                {
                    if(_editingWord == 0)
                    {
                        // FirstOrDefault(...).Word throws when no cell sits at the current
                        // position.
                        _editingWord = Convert.ToInt32(_crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn).Word.WordNumberAssociated);
                    }

                    // FirstOrDefault(...).Orientation throws when the edited word has no cached
                    // letter.
                    WordOrientation orientationFromWord = _crossCacheModel.Items.FirstOrDefault(x => x.WordNumberAssociated == _editingWord.ToString()).Orientation;
                    CrosswordFieldModel field = null;
                    if (_wordOrientation == orientationFromWord)
                    {
                        if (_wordOrientation == WordOrientation.Horizontal)
                        {
                            FocusPreviousColumn();
                        }
                        else if (_wordOrientation == WordOrientation.Vertical)
                        {
                            _currentRow = _currentRow - 1;
                        }

                        field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord);
                    }
                    else
                    {
                        if (_wordOrientation == WordOrientation.Horizontal)
                        {
                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            FocusPreviousColumn();
                        }
                        else if (_wordOrientation == WordOrientation.Vertical)
                        {
                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            _currentRow = _currentRow - 1;
                        }

                        var findingField = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord);

                        if(findingField is not null)
                        {
                            field = findingField;
                        }
                    }

                    _editingWord = Convert.ToInt32(field.Word.WordNumberAssociated);
                    var attempts = 0;
                    while ((string.IsNullOrEmpty(field.Word.WordNumberAssociated) || orientationFromWord != field.Word.Orientation) && attempts < 10)
                    {
                        field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                        
                        if (_wordOrientation == WordOrientation.Horizontal)
                        {
                            if (_currentColumn > 1)
                                _currentColumn--;
                        }
                        else if (_wordOrientation == WordOrientation.Vertical)
                        {
                            if (_currentColumn != 1 && _currentRow != 1)
                            {
                                field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow && x.Word.Orientation == _wordOrientation);
                            }
                            else
                            {
                                field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                                break;
                            }

                        }
                        else
                        {
                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                            _wordOrientation = field.Word.Orientation;
                        }

                        if (_currentColumn > 1)
                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == (_currentColumn - 1) && x.Word.Row == _currentRow);
                        else
                            field = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);

                        if (_currentColumn == 1)
                        {
                            break;
                        }

                        attempts++;
                    }
                    field.Word.IsFocused = isFocusProgramatically = true;
                }
                else
                {
                    var currentField = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn && x.Word.HasWord);
                    if (currentField is not null)
                    {
                        if (!currentField.Word.IsFocused)
                        {
                            currentField.Word.IsFocused = isFocusProgramatically = true;
                        }
                        else if (_wordOrientation == WordOrientation.Horizontal)
                        {
                            FocusPreviousColumn();
                            var newField = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            newField.Word.IsFocused = isFocusProgramatically = true;
                        }
                        else if (_wordOrientation == WordOrientation.Vertical)
                        {
                            FocusPreviousColumn();
                            var newField = _crosswordGrid.FirstOrDefault(x => x.Word.Row == _currentRow && x.Word.Column == _currentColumn);
                            newField.Word.IsFocused = isFocusProgramatically = true;
                            _wordOrientation = newField.Word.Orientation;
                        }
                    }
                }
                EntryField_OnBackspace(this, e);
            }
        }

        /// <summary>
        /// async void, so callers continue before it finishes. It acts only when the question count
        /// equals the service's correct-word count. In that case it disposes the clock, considers
        /// the review prompt for puzzles with Crosswordid 0, and marks the cache complete and
        /// correct. With the grid visible it validates the crossword (service first, then the local
        /// fallback) to set the correct or wrong flags and show the complete dialog; with the grid
        /// hidden it only shows the check button.
        /// </summary>
        private async void UpdateIfCrosswordIsComplete(bool setIsCorrectCrossword)
        {
            if (_crossWord.WordList.Count == await _crosswordsService.GetNumberOfWordsCorrect())
            {
                IsCompleteCrossword = true;
                _timer?.Dispose();
                _timer = null;

                // Same 25 percent threshold as in EntryList_TextChange; here it is compared with
                // the number of distinct correct words.
                var twentyFivePercentOfCrossword = Convert.ToInt32(Math.Ceiling((TotalOfWords * 0.25)));

                if (_crossWord.Index.Crosswordid == 0 && twentyFivePercentOfCrossword > 0)
                {
                    var numberOfCorrectWords = _numberOfCorrectWordsToSaveInCache;
                    if (_lettersToSaveInCache is not null && _lettersToSaveInCache.Count > 0 &&
                        numberOfCorrectWords?.Distinct().Count() > 0 && twentyFivePercentOfCrossword <= numberOfCorrectWords?.Distinct().Count())
                    {
                        if (_crosswordsService.NeedToAskForRating(_crossWordIndex))
                        {
                            _crosswordsService.SaveIndex(_crossWordIndex);
                            await CrossStoreReview.Current.RequestReview(false);
                        }
                    }
                }

                // IsCompleteCrossword was assigned true above, so this block runs whenever
                // completion is detected.
                if (IsCompleteCrossword)
                {
                    _crossCacheModel.IsComplete = _crossCacheModel.IsCorrect = true;
                    

                    if (_isGridVisble)
                    {
                        bool validateCrossWordFrom100Percent = true;
                        if (validateCrossWordFrom100Percent)
                        {
                            // && binds tighter than ||, so the dialog shows when the cache is not
                            // yet validated and the dialog has not been shown, or whenever the
                            // caller passed setIsCorrectCrossword.
                            void GetCrosswordIfItWasComplete()
                            {
                                if (!_crossCacheModel.IsValidated && (_checkDialogHasDisplayed is false) || setIsCorrectCrossword)
                                {
                                        ShowCompleteDialog = true;
                                        IsCompleteAndCorrect = true;
                                        return;
                                }
                            }

                            var wordList = await BuildCrosswordWordList(_crossWord, _crosswordGrid);

                            if (wordList is not null)
                            {
                                if (_checkDialogHasDisplayed is false && _crossWord is not null)
                                {
                                    var result = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, _crosswordGrid);
                                    if (!result.IsSuccessful)
                                    {
                                        await Logger.LogErrorAsync(result.Message);
                                        //validate in local
                                        var localResult = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, _crosswordGrid, true);
                                        if (!localResult.IsSuccessful)
                                        {
                                            await Logger.LogErrorAsync(localResult.Message);
                                            _crossCacheModel.IsValidated = true;
                                            await _databaseService.SaveItemAsync(_crossCacheModel);
                                            GetCrosswordIfItWasComplete();
                                        }
                                    }
                                    else
                                    {
                                        // A wrong result marks the cache as validated, so the
                                        // dialog then shows only if setIsCorrectCrossword is true.
                                        if (result.Element.IsSuccessful)
                                        {
                                            IsCompleteAndCorrect = true;
                                        }
                                        else
                                        {
                                            IsCompleteAndWrong = true;
                                            _crossCacheModel.IsValidated = true;
                                        }
                                        await _databaseService.SaveItemAsync(_crossCacheModel);
                                        GetCrosswordIfItWasComplete();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ShowCheckButton = true;
                    }
                }
            }
        }

        private void ValidateWordFromListView(CrosswordFieldModel crosswordField)
        {
            //when auto check is true and it's on List view
            if (AutoCheckWord && !_isGridVisble && (crosswordField is not null && crosswordField.IsFull))
            {
                // Runs only with AutoCheckWord on, the grid hidden and a full field, and only when
                // both the typed text and the answer letter are present.
                if (crosswordField.Word.Text is not null && crosswordField.Word.Letter is not null)
                {
                    SetBackgroundcColor(this.PreviousField, crosswordField, null);
                }
            }
        }

        /// <summary>
        /// Marks each letter cell that has text Correct when the whole text equals its answer
        /// ignoring case, else Incorrect; empty cells and non-letter cells become Empty. When every
        /// letter cell is correct, completion handling runs with setIsCorrectCrossword true.
        /// Example: 20 letter cells with 20 correct triggers completion, with 19 it does not. A
        /// grid with no letter cells also passes, since 0 == 0.
        /// </summary>
        private void ValidateIsCrosswordGridIsCorrect()
        {
            if (_crosswordGrid is not null)
            {
                int totalOfCorrectLetters = 0;

                foreach (var item in _crosswordGrid)
                {
                    if (item.Word.Type == Common.Enums.FieldFontAttributeType.Letter && !string.IsNullOrEmpty(item.Word.Text))
                    {
                        item.IsCorrect = item.Word.Text.Equals(item.Word.Letter, StringComparison.OrdinalIgnoreCase) ? FontCorrectType.Correct : FontCorrectType.Incorrect;
                        if (item.IsCorrect == FontCorrectType.Correct)
                        {
                            totalOfCorrectLetters++;
                        }
                    }
                    else
                    {
                        item.IsCorrect = FontCorrectType.Empty;
                    }
                }

                if (_crosswordGrid.Count(x => x.Word.Type == Common.Enums.FieldFontAttributeType.Letter) == totalOfCorrectLetters)
                {
                    UpdateIfCrosswordIsComplete(true);
                }
            }
        }

        /// <summary>
        /// Skipped once the check dialog has been shown. Counts the grid cells of PreviousField's
        /// word whose text matches the answer. Any match marks PreviousField Correct and, when the
        /// word's last cell has a shadow of 15, switches to shadow styling: shadow 10 on that cell,
        /// 20 on PreviousField, and all four corners set to 0 with ChangeForShadow mode. No match
        /// marks PreviousField Empty.
        /// </summary>
        private void SetAutocheckValueToListQuestions()
        {
            if (!_checkDialogHasDisplayed)
            {
                int count = 0;
                foreach (var word in _crosswordGrid)
                {
                    if (!string.IsNullOrEmpty(this.PreviousField.WordNumberAssociated))
                    {
                        if (word.Word.WordNumberAssociated.Equals(this.PreviousField.WordNumberAssociated, StringComparison.OrdinalIgnoreCase) &&
                            word.Word.Text.Equals(word.Word.Letter, StringComparison.OrdinalIgnoreCase))
                        {
                            count++;
                        }
                    }
                }
                if (count > 0)
                {
                    var lastElement = _crosswordGrid.Last(x => x.Word.WordNumberAssociated.Equals(this.PreviousField.WordNumberAssociated, StringComparison.OrdinalIgnoreCase));
                    if (_wordList is not null)
                    {
                        this.PreviousField.IsCorrect = FontCorrectType.Correct;

                        if (lastElement is not null & lastElement.Word.Border.Shadow is 15)
                        {
                            lastElement.Word.Border.Shadow = 10;
                            this.PreviousField.Border.Shadow = 20;
                            lastElement.Word.Border.RightBottomCorner = 0;
                            lastElement.Word.Border.RightBottomCornerMode = CornerType.ChangeForShadow;
                            lastElement.Word.Border.LeftTopCorner = 0;
                            lastElement.Word.Border.LeftTopCornerMode = CornerType.ChangeForShadow;
                            lastElement.Word.Border.RightTopCorner = 0;
                            lastElement.Word.Border.RightTopCornerMode = CornerType.ChangeForShadow;
                            lastElement.Word.Border.LeftBottomCorner = 0;
                            lastElement.Word.Border.LeftBottomCornerMode = CornerType.ChangeForShadow;
                        }
                    }
                }
                else
                {
                    this.PreviousField.IsCorrect = FontCorrectType.Empty;
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// [RelayCommand] has the toolkit generate a NavigateBackCommand property that wraps this
        /// method; every method in this region is exposed the same way, with Command added to its
        /// name.
        /// </summary>
        [RelayCommand] private async Task NavigateBack() => await NavigationService.GoBackAsync();

        [RelayCommand] private async Task ShowSettingsDialog() => await ShowSettingsDialogCommandExecute();

        #region Dialog commands

        [RelayCommand] private async Task HideCompleteDialog() => await HideCompleteDialogCommandExecute();

        [RelayCommand] private async Task HideCompleteWrongDialog() => await HideCompleteWrongDialogCommandExecute();

        [RelayCommand] private async Task HideSettingsDialog() => await HideSettingsDialogCommandExecute();

        [RelayCommand] private async Task SaveSettings() => await SaveSettingsCommandExecute();

        #endregion

        /// <summary>
        /// The generated command passes a bool parameter through to CheckCrossWordCommandExecute.
        /// </summary>
        [RelayCommand] private async Task CheckCrossWord(bool checkCrossword) => await CheckCrossWordCommandExecute(checkCrossword);

        [RelayCommand] private async Task CompleteAndCorrectCrossWord() => await CompleteAndCorrectCrossWordCommandExecute();

        [RelayCommand] private async Task ShowList() => await ShowListCommandExecute();

        #region Hints

        [RelayCommand] private async Task ShowHintList() => await ShowHintListCommandExecute();

        /// <summary>
        /// Closes the hint list, brings the grid back and saves the cache.
        /// </summary>
        [RelayCommand] private async Task HideHintList()
        {
            IsHintsVisible = false;
            IsGridVisble = true;
            await SaveCrosswordIntoCahce();
        }

        /// <summary>
        /// Returns to the grid and moves to the next word with MoveToWord(1); GoToPreviousHint uses
        /// -1.
        /// </summary>
        [RelayCommand] private async Task GoToNextHint()
        {
            IsHintsVisible = false;
            IsGridVisble = true;

            MoveToWord(1);
            await SaveCrosswordIntoCahce();
        }

        [RelayCommand] private async Task GoToPreviousHint()
        {
            IsHintsVisible = false;
            IsGridVisble = true;

            MoveToWord(-1);
            await SaveCrosswordIntoCahce();
        }

        #endregion

        /// <summary>
        /// A crunch puzzle with unused hints turns auto-check off, shows the check button and hides
        /// the clock. The settings panel then replaces the grid and hints, and the clock is paused.
        /// </summary>
        private async Task ShowSettingsDialogCommandExecute()
        {
            if (CrosswordTypeImage.Equals("crunch", StringComparison.OrdinalIgnoreCase) &&
                _crosswordGrid.Any(x => x.Word.Type == Common.Enums.FieldFontAttributeType.Hint && x.Word.IsUsed == false))
            {
                AutoCheckWord = false;
                ShowCheckButton = true;
                ShowCrosswordClock = false;
            }
            IsSettingsVisble = true;
            IsGridVisble = false;
            IsHintsVisible = false;
            await StopClock();
        }

        /// <summary>
        /// Waits 5 ms, then pauses the timer without disposing it, so StarTimer can resume the same
        /// instance.
        /// </summary>
        private async Task StopClock()
        {
            await Task.Delay(5);
            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// NavigateToTopic is async void and is not awaited, so the dialog flags are cleared and
        /// the resume record deleted while navigation is still in progress.
        /// </summary>
        private async Task HideCompleteDialogCommandExecute()
        {
            NavigateToTopic();

            ShowCompleteDialog = false;
            IsCompleteAndCorrect = false;
            await _databaseService.DeleteItemAsync(_crossCacheModel);

        }

        /// <summary>
        /// Both status results go back with RefreshPageParam set to true.
        /// </summary>
        private async void NavigateToTopic()
        {
            var crosswordStatus = await _crosswordsService.GetIndexStatus(_crossWord.Index);

            if (crosswordStatus == CrosswordStatus.Solved)
                await NavigationService.GoBackAsync(new NavigationParameters { { CrosswordsLandingPageViewModel.RefreshPageParam, true } });
            else
                await NavigationService.GoBackAsync(new NavigationParameters { { CrosswordsLandingPageViewModel.RefreshPageParam, true } });
        }

        /// <summary>
        /// Resets a wrong solution. Cells that hold a cached letter are cleared and marked unused,
        /// then every cell's text and correctness are cleared, the list-view letters dropped, the
        /// cache emptied and marked not validated, and the validating flags reset. The cache is
        /// saved, the check button shown and the grid hidden.
        /// </summary>
        private async Task HideCompleteWrongDialogCommandExecute()
        {
            ShowCompleteDialog = false;
            IsCompleteAndWrong = false;

            var getAllLetters = _crossCacheModel.Items;
            if (getAllLetters is not null)
            {

                foreach (var letter in getAllLetters)
                {
                    var foundLetterToClean = _crosswordGrid.FindAll(x => x.Word.Text.Trim().Equals(letter.Letter, StringComparison.OrdinalIgnoreCase) &&
                                                                    x.Word.Row == letter.Row &&
                                                                    x.Word.Column == letter.Column).Find(x => x.Word.Text.Trim().Equals(letter.Letter, StringComparison.OrdinalIgnoreCase));
                    if (foundLetterToClean is not null)
                    {
                        foundLetterToClean.Word.IsUsed = false;
                        foundLetterToClean.Word.Text = string.Empty;
                    }
                }
                _lettersToSaveInCache?.Clear();
                _crosswordGrid.Apply(l =>
                {
                    l.Word.Text = string.Empty;
                    l.IsCorrect = FontCorrectType.Empty;
                });
            }

            _crossCacheModel.Items.Clear();
            _crossCacheModel.IsValidated = false;
            IsValidataWord = false;
            _isValidatingCrossword = false;

            await _databaseService.SaveItemAsync(_crossCacheModel);

            ShowCheckButton = true;
            IsGridVisble = false;
        }

        /// <summary>
        /// Asks StarTimer to resume only when the clock already shows elapsed time; StarTimer
        /// applies its own visibility checks.
        /// </summary>
        private async Task HideSettingsDialogCommandExecute()
        {
            if (CrosswordTime != TimeSpan.Zero)
            {
                StarTimer();
            }
            IsSettingsVisble = false;
            IsGridVisble = true;
            await Task.CompletedTask;
        }

        /// <summary>
        /// Turning on auto-check hides the manual check button. Both settings are stored in secure
        /// storage and applied to the current list field before the panel closes.
        /// </summary>
        private async Task SaveSettingsCommandExecute()
        {
            if (AutoCheckWord)
            {
                ShowCheckButton = false;
            }
            _secureStorageService.CrosswordAutocheck = AutoCheckWord;
            _secureStorageService.ShowCrosswordClock = ShowCrosswordClock;
            SetAutocheckValueToListQuestions();
            await HideSettingsDialogCommandExecute();
        }

        /// <summary>
        /// Check command. It asks the service whether the crossword is already validated, using
        /// Validated as a fallback when that call fails, and saves the cache. For a puzzle that is
        /// not yet validated it validates the grid guess: a hint list highlights the earlier hints
        /// and opens the hint dialog, while no hints, or failure of both validation calls, opens
        /// the complete dialog and marks the cache validated. It then stores word statuses, derives
        /// IsValidataWord from the hints and checks letters. When every question is counted
        /// correct, the puzzle is marked validated and completion runs.
        /// </summary>
        private async Task CheckCrossWordCommandExecute(bool checkCrossword)
        {
            var operation = await _crosswordsService.IsValidated(_crossWord);

            if (!_checkDialogHasDisplayed)
            {

                if (!_checkDialogHasDisplayed)
                {
                    
                    await _databaseService.SaveItemAsync(_crossCacheModel);
                }
            }

            if (!operation.IsSuccessful)
            {
                await Logger.LogErrorAsync(operation.Message);
                operation.IsValidated = await _crosswordsService.Validated(_crossWord);
            }

            // Built from the whole grid; a null list skips both validation and the status updates.
            var wordList = await BuildCrosswordWordList(_crossWord, _crosswordGrid);

            if (operation.IsValidated && !_checkDialogHasDisplayed)
            {
                ShowCheckButton = false;
                IsGridVisble = true;
            }

            //get a guess in automatic way
            if (wordList is not null && !operation.IsValidated)
            {
                // Validation runs on a copy of the grid list, so the service gets its own list
                // object holding the same cells.
                List<CrosswordFieldModel> crosswordGrid = _crosswordGrid.ToList();
                var hintOperation = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, crosswordGrid, !_checkDialogHasDisplayed);
                if (!hintOperation.IsSuccessful)
                {
                    await Logger.LogErrorAsync(hintOperation.Message);
                    //validate in local
                    var localOperation = await _crosswordsService.GetCrosswordToValidate(_crossWord, wordList, crosswordGrid, true);
                    if (!localOperation.IsSuccessful)
                    {
                        await Logger.LogErrorAsync(localOperation.Message);
                        ShowCompleteDialog = true;
                        _crossCacheModel.IsValidated = true;
                        await _databaseService.SaveItemAsync(_crossCacheModel);
                    }
                }
                else
                {
                    var hintList = await _crosswordsService.GetHintsToSet(hintOperation.Element);
                    if (hintList.Count() > 0)
                    {
                        if (_hints is not null)
                        {
                            var hintsToAddHighLiter = _hints.Take(_hints.IndexOf(_hints.FirstOrDefault(x => x.Number == hintList.FirstOrDefault().Number)));
                            foreach (var item in hintsToAddHighLiter)
                                item.ShowHintHighliter = true;
                        }

                        await NavigationService.NavigateAsync(NavigationRoutes.CrosswordHintDialog, new NavigationParameters { { CrosswordHintDialogViewModel.HintParam, hintList.Select(x => x.Hint).ToArray() } });
                    }
                    else if (!_checkDialogHasDisplayed)
                    {
                        ShowCompleteDialog = true;
                        _crossCacheModel.IsValidated = true;
                        await _databaseService.SaveItemAsync(_crossCacheModel);
                    }
                }
            }

            // Once validated, the clock is hidden and paused and auto-check is switched off.
            if (operation.IsValidated)
            {
                ShowCrosswordClock = false;
                await StopClock();
                //Para que no intente verificar al dar clic en show list
                AutoCheckWord = false;
            }
            
            if (wordList is not null)
            {
                foreach (var word in wordList)
                {
                    // Statuses are set one word at a time, each call awaited before the next.
                    await _crosswordsService.SetStatus(word);
                };

                if (_wordList is not null)
                {
                    _wordList.Apply(item =>
                    {
                        // Each question takes the status of the word with the same number and
                        // orientation; First throws when no word matches.
                        item.Status = wordList.First(x => x.WordNumberAssociated == item.WordNumberAssociated && x.Orientation == item.Orientation).Status;
                    });

                    _crossCacheModel.ListQuestions = _wordList.ToList();

                    if (_hints is not null)
                    {
                        // Hints are matched to words whose WordPosition equals the hint's Number.
                        _hints.Apply(item => item.Status = wordList.First(x => x.WordPosition == item.Number).Status);
                        _crossCacheModel.Hints = _hints;
                    }

                    if (Status is not CrosswordStatus.Solved)
                    {
                        SelectWordField(PreviousField);
                    }
                }
            }

            // True when there are no hints; otherwise true only if some hint with a positive
            // number is highlighted or used.
            checkCrossword = IsValidataWord = this._hints is null || this._hints.Count == 0;

            if (!checkCrossword)
            {
                if (this._hints.Any(x => x.Number > 0 && (x.ShowHintHighliter || x.IsUsed)))
                {
                    checkCrossword = IsValidataWord = true;
                }
                else
                {
                    checkCrossword = IsValidataWord = false;
                }
            }

            ValidateIsCrosswordGridIsCorrect();
            ShowCheckedLetters();

            // A null correct-word list gives a null count, which never equals _wordList.Count, so
            // this final step is skipped.
            if (_wordList.Count == _numberOfCorrectWordsToSaveInCache?.Count)
            {
                IsValidated = CrosswordIsValidated(IsValidataWord);
                UpdateIfCrosswordIsComplete(true);
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds the cache letters and the list-view letters from the grid. With isValidated
        /// false, correct letter cells are marked validated and only validated cells are kept; with
        /// true, every letter cell is kept. WordLength is the length of the word number string, and
        /// WordPosition comes from the cell's first GetLettersToMach entry, or 0 when there is
        /// none. Returns its argument unchanged.
        /// </summary>
        private bool CrosswordIsValidated(bool isValidated)
        {
            this._crossCacheModel.Items.Clear();
            this._lettersToSaveInCache.Clear();

            foreach (var word in _crosswordGrid.Where(x => x.Word.Type == Common.Enums.FieldFontAttributeType.Letter))
            {
                if (word.IsCorrect == FontCorrectType.Correct && !isValidated)
                {
                    word.IsValidated = true;
                }
                if (word.IsValidated || isValidated)
                {
                    this._crossCacheModel.Items.Add(new CrosswordItemsModel
                    {
                        Column = word.Word.Column,
                        Letter = word.Word.Text.FirstCharToUpper(),
                        Orientation = word.Word.Orientation,
                        Row = word.Word.Row,
                        WordLength = word.Word.WordNumberAssociated.Length,
                        WordNumberAssociated = word.Word.WordNumberAssociated,
                        WordPosition = word.GetLettersToMach.Count > 0 ? word.GetLettersToMach.FirstOrDefault().WordPosition : 0
                    });
                    this._lettersToSaveInCache.Add(new CrosswordItemsModel
                    {
                        Column = word.Word.Column,
                        Letter = word.Word.Text.FirstCharToUpper(),
                        Orientation = word.Word.Orientation,
                        Row = word.Word.Row,
                        WordLength = word.Word.WordNumberAssociated.Length,
                        WordNumberAssociated = word.Word.WordNumberAssociated,
                        WordPosition = word.GetLettersToMach.Count > 0 ? word.GetLettersToMach.FirstOrDefault().WordPosition : 0
                    });
                }
            }

            return isValidated;
        }

        /// <summary>
        /// Deletes the resume record, clears the complete flag and starts navigating back without
        /// awaiting it.
        /// </summary>
        private async Task CompleteAndCorrectCrossWordCommandExecute()
        {
            await _databaseService.DeleteItemAsync(_crossCacheModel);
            IsCompleteCrossword = false;
            NavigateToTopic();
        }

        /// <summary>
        /// Switches to the list view: saves first, then clears focus from every cell, shows the
        /// check button only for crunch puzzles and pauses the clock.
        /// </summary>
        private async Task ShowListCommandExecute()
        {
            IsGridVisble = false;
            IsHintsVisible = false;

            await SaveCrosswordIntoCahce();

            foreach (var item in _crosswordGrid)
            {
                item.Word.IsFocused = false;
            }

            ShowCheckButton = CrosswordTypeImage is "crunch";

            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private async Task ShowHintListCommandExecute()
        {
            if (_crosswordGrid is not null && PreviousField is not null)
            {
                // When there is no current cell yet (0,0) and the previous field is a numbered
                // vertical label, the position moves to the cell right of the label and that cell
                // takes the label's text.
                if (_currentColumn == 0 && _currentRow == 0 && !string.IsNullOrEmpty(PreviousField.Word.VerticalWordNumber) && int.TryParse(PreviousField.Word.VerticalWordNumber, out int _))
                {
                    _currentColumn = PreviousField.Word.Column + 1;
                    _currentRow = PreviousField.Word.Row;

                    var nextField = _crosswordGrid.FirstOrDefault(x => x.Word.Column == _currentColumn && x.Word.Row == _currentRow);
                    if (nextField is not null)
                    {
                        nextField.Word.Text = PreviousField.Word.Text;
                    }
                }
            }

            if (_lettersToSaveInCache is not null && _lettersToSaveInCache.Count > 0)
            {
                // Rebuilds the cache letters from the list-view letters, taking word number, word
                // length (the length of the number string) and position from the grid cell at each
                // letter's position; FirstOrDefault(...).Word throws when there is no cell there.
                _crossCacheModel.Items = _lettersToSaveInCache.Apply(a =>
                {
                    a.WordNumberAssociated = _crosswordGrid.FirstOrDefault(x => x.Word.Column == a.Column && x.Word.Row == a.Row).Word.WordNumberAssociated;
                    a.WordLength = _crosswordGrid.FirstOrDefault(x => x.Word.Column == a.Column && x.Word.Row == a.Row).Word.WordNumberAssociated.Length;
                    a.WordPosition = _crosswordGrid.FirstOrDefault(x => x.Word.Column == a.Column && x.Word.Row == a.Row).Word.WordPosition;
                }).ToList();
            }

            IsGridVisble = false;
            // Toggles the hint list; the grid stays hidden either way.
            IsHintsVisible = !IsHintsVisible;
            
            await SaveCrosswordIntoCahce();

            foreach (var item in _crosswordGrid)
            {
                item.Word.IsFocused = false;
            }

            ShowCheckButton = this.CrosswordTypeImage.Equals("crunch", StringComparison.OrdinalIgnoreCase);

            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Starts or resumes the clock. It returns at once while the grid is hidden, settings are
        /// shown, the puzzle is validated or complete, or a crunch puzzle has unused hints. A new
        /// timer is created only while the clock is shown; with the clock hidden, an existing timer
        /// is paused.
        /// </summary>
        private void StarTimer()
        {
            if (!IsGridVisble || IsSettingsVisble || 
                IsValidated || IsCompleteCrossword || (CrosswordTypeImage.Equals("crunch", StringComparison.OrdinalIgnoreCase) && 
                _crosswordGrid.Any(x => x.Word.Type == Common.Enums.FieldFontAttributeType.Hint && x.Word.IsUsed == false)))
            {
                return;
            }

            if (_timer == null && ShowCrosswordClock)
            {
                _timer = new System.Threading.Timer(TimerCallback, null, (int)TimeSpan.FromSeconds(1).TotalMilliseconds, (int)TimeSpan.FromSeconds(1).TotalMilliseconds);
            }

            if (ShowCrosswordClock)
            {
                // Pausing and then re-arming restarts the interval, so the next tick comes a full
                // second after resuming (due time 1 s, period 1 s).
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
                _timer.Change(
                        TimeSpan.FromSeconds(1),
                        TimeSpan.FromSeconds(1)
                    );
            }
            else
            {
                _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        // The timer ticks on a pool thread: the clock and its save run on the main thread, as the play does.
        private void TimerCallback(object o) => Device.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                // Adds one second per tick: 00:01:59 becomes 00:02:00, which is stored as
                // 1,200,000,000 ticks.
                CrosswordTime = CrosswordTime.Add(new TimeSpan(0, 0, 0, 1));

                if (_crossCacheModel is not null)
                {
                    _crossCacheModel.CrosswordDuration = CrosswordTime.Ticks;
                    // The cache is written on every tick, keeping CrosswordDuration current for
                    // Initialize to restore.
                    await _databaseService.SaveItemAsync(_crossCacheModel);
                }
            }
            catch (Exception ex)
            {
                // A failing tick is logged and does not stop later ticks.
                await Logger.LogErrorAsync(ex.Message);
            }
        });

        #endregion

    }
}
