/*
 * Builds the crossword's play views in code. BuildCrosswordGrid makes one CrosswordFieldModel per
 * letter cell, then BuildGridView and BuildListView create CrosswordEntry controls for the same
 * cells, tracked by cell in _entries. A letter typed in either view lands in the cell's Text, and
 * the cell's change handler copies it into every entry of that cell with _syncingEntries set, so
 * the echoed TextChanged and Focused events are ignored. SetCurrentField keeps the current row and
 * column, PreviousField and the word being played in step, and marking, focus moves and backspace
 * all work from them. Progress goes to the cache through the database service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using pridelix.Converters;
using pridelix.CustomEventArgs;
using pridelix.Extensions;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Platform;
using pridelix.Interfaces.Services.Crosswords;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.Renderers;
using pridelix.Utils;
using pridelix.Utils.Enums;
using Xamarin.Forms;

namespace pridelix.ViewModels.Common
{
    // The play of a crossword: the grid and list views built from its words, and the cell being played.
    public partial class CrosswordsPageViewModel
    {
        /// <summary>
        /// Auto-check backgrounds: SolvedWordColor when every full word through a cell is correct,
        /// WrongWordColor when any of them is not (see MarkFullWords).
        /// </summary>
        static readonly Color SolvedWordColor = Color.FromHex("#e1f7e7");
        static readonly Color WrongWordColor = Color.FromHex("#f7e1e1");

        /// <summary>
        /// The current cell's 1-based row and column, set by SetCurrentField;
        /// EntryField_OnBackspace clears the cell they point to, not the entry that raised the
        /// event.
        /// </summary>
        private int _currentRow;
        private int _currentColumn;
        /// <summary>
        /// Containers the views are built into; BuildGridView and BuildListView do nothing while
        /// these are null.
        /// </summary>
        private Grid _gridView;
        private StackLayout _listView;
        // True while the view model itself writes letters into the entries (their events are not the person typing).
        private bool _syncingEntries;
        /// <summary>
        /// Every entry showing a cell, grid and list alike, keyed by the cell; a key and its
        /// handler stay for the page's life, and only the entry lists are emptied on a rebuild.
        /// </summary>
        private readonly Dictionary<CrosswordItemsModel, List<CrosswordEntry>> _entries = new Dictionary<CrosswordItemsModel, List<CrosswordEntry>>();

        public CrosswordsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDialogService dialogService,
            IFirebaseAnalyticsService analyticsService, ICrosswordsService crosswordsService, ISecureStorageService secureStorageService, IDatabaseService databaseService)
            : base(navigationService, pageDialogService, dialogService, analyticsService)
        {
            _crosswordsService = crosswordsService;
            _secureStorageService = secureStorageService;
            _databaseService = databaseService;
        }

        // The cell being played.
        public CrosswordFieldModel PreviousField { get; set; }

        /// <summary>
        /// The toolkit generates the IsValidataWord property and its change notification from this
        /// field.
        /// </summary>
        [ObservableProperty] private bool _isValidataWord;

        // The announcement VoiceOver would read for the cell being played.
        public string VoiceOverText { get; private set; }

        // The word being played.
        CrossWordList CurrentWord => _wordList?.FirstOrDefault(w => w.WordNumberAssociated == _editingWord.ToString() && w.Orientation == _wordOrientation);

        #region Building

        // One field per letter cell of the puzzle, empty for the person to fill (the saved letters put back),
        // numbered where the number grid has a number; then the settings and the first word to play.
        private void BuildCrosswordGrid()
        {
            var numbers = _crossWord.NumberGrid;
            // Cells are 1-based and the number grid is 0-based, so Row 2, Column 3 reads
            // numbers[1][2]; a missing row or column or non-numeric text gives 0, which
            // BuildGridView treats as having no number label.
            int NumberAt(CrosswordItemsModel cell) =>
                numbers != null && cell.Row - 1 < numbers.Count && cell.Column - 1 < numbers[cell.Row - 1].Count && int.TryParse(numbers[cell.Row - 1][cell.Column - 1], out var n) ? n : 0;

            // Cells come from every word's letter list, so a crossing cell is listed twice;
            // Distinct leaves one field per distinct cell (by the cell type's equality), and the
            // fields are ordered by row, then column.
            var grid = _wordList.SelectMany(w => w.LetterList).Distinct().OrderBy(c => c.Row).ThenBy(c => c.Column)
                .Select(cell => new CrosswordFieldModel { Word = cell, NumberOfWord = NumberAt(cell), IsCorrect = FontCorrectType.Empty }).ToList();
            // Saved letters are matched by row and column only; blank saved letters and positions
            // with no field are skipped.
            foreach (var saved in _crossCacheModel.Items ?? new List<CrosswordItemsModel>())
            {
                var field = grid.Find(x => x.Word.Row == saved.Row && x.Word.Column == saved.Column);
                if (field is not null && !string.IsNullOrWhiteSpace(saved.Letter))
                    field.Word.Text = saved.Letter.GetFirstLetterWhenIsNotNullOrEmpty().ToUpperInvariant();
            }
            CrosswordGrid = grid;
            // A new list, so later changes to it leave the cache model's Items list unchanged.
            _lettersToSaveInCache = new List<CrosswordItemsModel>(_crossCacheModel.Items ?? new List<CrosswordItemsModel>());
            _numberOfCorrectWordsToSaveInCache = CorrectWordNumbers();

            AutoCheckWord = _secureStorageService.CrosswordAutocheck;
            ShowCrosswordClock = _secureStorageService.ShowCrosswordClock;
            ShowCheckButton = !AutoCheckWord;
            IsCompleteCrossword = _crossCacheModel.IsComplete;
            // Solved needs both complete and correct; otherwise any saved item means InProgress,
            // so a complete but wrong crossword shows InProgress, and no items means NotStarted.
            Status = _crossCacheModel.IsComplete && _crossCacheModel.IsCorrect ? CrosswordStatus.Solved
                : _crossCacheModel.Items?.Count > 0 ? CrosswordStatus.InProgress : CrosswordStatus.NotStarted;
            if (AutoCheckWord)
                MarkFullWords();

            var first = _wordList.FirstOrDefault();
            if (first is not null)
            {
                // Play starts on the first cell of the first word; Convert.ToInt32 throws if that
                // word's number is not numeric.
                _editingWord = Convert.ToInt32(first.WordNumberAssociated);
                _wordOrientation = first.Orientation;
                SetCurrentField(grid.First(f => f.Word == first.LetterList.First()));
            }
            IsGridVisble = true;
            // Both views are rebuilt from the new fields; each returns early if its container is
            // not set yet.
            BuildGridView();
            BuildListView();
        }

        // The grid view: a frame per letter cell (its number and its entry), a dark box per blank cell.
        private void BuildGridView()
        {
            if (_gridView is null || _crosswordGrid is null || _crossWord?.LetterGrid is null)
                return;
            // Only grid entries (those with a frame in PreviousField) are forgotten, so list
            // entries keep syncing.
            _gridView.Children.Clear();
            ForgetEntries(e => e.PreviousField is not null);
            _gridView.RowSpacing = _gridView.ColumnSpacing = 0;
            var letters = _crossWord.LetterGrid;
            // LetterGrid gives the shape. The loops are 0-based and the fields 1-based, so
            // position (0,0) looks up the field at Row 1, Column 1, and a position with no field
            // becomes a black box.
            for (var row = 0; row < letters.Count; row++)
            {
                for (var column = 0; column < letters[row].Count; column++)
                {
                    var field = _crosswordGrid.Find(x => x.Word.Row == row + 1 && x.Word.Column == column + 1);
                    View view;
                    if (field is null)
                    {
                        view = new BoxView { Color = Color.Black };
                    }
                    else
                    {
                        var entry = NewEntry(field);
                        entry.TextChanged += GridEntry_TextChanged;
                        entry.Focused += GridEntry_Focused;
                        entry.BackspacePressed += Cell_Backspace;
                        var cell = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
                        if (field.NumberOfWord > 0)
                            cell.Children.Add(new Label { Text = field.NumberOfWord.ToString(), FontSize = 8, InputTransparent = true });
                        cell.Children.Add(entry);
                        var frame = new Frame { Content = cell, BindingContext = field, Padding = 0, HasShadow = false, BorderColor = Color.Gray, BackgroundColor = Color.White };
                        // Marks the entry as a grid entry; ForgetEntries in both builders tells
                        // grid entries from list entries by this.
                        entry.PreviousField = frame;
                        // EntryField is the grid entry that FocusEntry focuses; list entries are
                        // never stored on the field.
                        field.EntryField = entry;
                        field.EntryView = frame;
                        view = frame;
                    }
                    Grid.SetRow(view, row);
                    Grid.SetColumn(view, column);
                    _gridView.Children.Add(view);
                }
            }
            // Restores the outline of the word being played, which was lost with the old frames.
            if (PreviousField is not null)
                SelectWordField(PreviousField);
            _gridViewLoadedAction?.Invoke(25);
        }

        // The list view: per word its number, clue and one entry per letter (the same cells as the grid).
        private void BuildListView()
        {
            if (_listView is null || _wordList is null || _crosswordGrid is null)
                return;
            _listView.Children.Clear();
            ForgetEntries(e => e.PreviousField is null);
            foreach (var word in _wordList)
            {
                var letters = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 2 };
                foreach (var cell in word.LetterList)
                {
                    // Matches the field holding this very cell object; a cell with no field would
                    // make NewEntry throw.
                    var field = _crosswordGrid.Find(x => x.Word == cell);
                    var entry = NewEntry(field);
                    // A crossing cell's item carries only one word's number and orientation; each
                    // list entry takes its own word's, so typing in it plays that word.
                    entry.Orientation = word.Orientation;
                    entry.WordNumberAssociated = entry.WordName = word.WordNumberAssociated;
                    entry.TextChanged += ListEntry_TextChanged;
                    letters.Children.Add(entry);
                }
                // Any orientation other than Horizontal gets the down arrow.
                var direction = word.Orientation == WordOrientation.Horizontal ? "→" : "↓";
                _listView.Children.Add(new StackLayout
                {
                    BindingContext = word,
                    Children = { new Label { Text = $"{word.WordNumberAssociated} {direction} {word.HintText}" }, letters }
                });
            }
        }

        private CrosswordEntry NewEntry(CrosswordFieldModel field)
        {
            var entry = new CrosswordEntry
            {
                Text = field.Word.Text,
                Row = field.Word.Row,
                Column = field.Word.Column,
                WordNumberAssociated = field.Word.WordNumberAssociated,
                WordName = field.Word.WordNumberAssociated,
                Orientation = field.Word.Orientation,
                Word = field,
                MaxLength = 1,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The handler is attached only when a cell's first entry is made; since ForgetEntries
            // keeps the key, rebuilding the views adds no second handler.
            if (!_entries.TryGetValue(field.Word, out var list))
            {
                _entries[field.Word] = list = new List<CrosswordEntry>();
                field.Word.PropertyChanged += (s, e) =>
                {
                    // A Text change, whether from either view or from code, is copied into all of
                    // the cell's entries; IsFocused turning true focuses the cell's grid entry.
                    if (e.PropertyName == nameof(CrosswordItemsModel.Text))
                        ShowLetter(field.Word);
                    else if (e.PropertyName == nameof(CrosswordItemsModel.IsFocused) && field.Word.IsFocused)
                        FocusEntry(field);
                };
            }
            list.Add(entry);
            return entry;
        }

        /// <summary>
        /// Removes matching entries from each cell's list but keeps the cells as keys.
        /// </summary>
        private void ForgetEntries(Predicate<CrosswordEntry> which)
        {
            foreach (var list in _entries.Values)
                list.RemoveAll(which);
        }

        // Writes a cell's letter into its entries (grid and list) without taking it for typing.
        private void ShowLetter(CrosswordItemsModel cell)
        {
            if (!_entries.TryGetValue(cell, out var list))
                return;
            // The earlier value is restored rather than false, so a sync started inside another
            // one keeps the flag set until the outer one ends.
            var wasSyncing = _syncingEntries;
            _syncingEntries = true;
            try
            {
                // Entries already showing the letter are left alone, which spares their
                // TextChanged events.
                foreach (var entry in list.Where(e => e.Text != cell.Text))
                    entry.Text = cell.Text;
            }
            finally
            {
                _syncingEntries = wasSyncing;
            }
        }

        private void FocusEntry(CrosswordFieldModel field)
        {
            var wasSyncing = _syncingEntries;
            _syncingEntries = true;
            try
            {
                // The Focused event this raises returns early in GridEntry_Focused, because the
                // flag is set.
                if (field.EntryField is not null && !field.EntryField.IsFocused)
                    field.EntryField.Focus();
            }
            finally
            {
                _syncingEntries = wasSyncing;
            }
        }

        #endregion

        #region Typing

        private void GridEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Letters the view model writes itself are not handled as typing.
            if (!_syncingEntries)
                Entry_TextChanged(sender, e);
        }

        private void GridEntry_Focused(object sender, FocusEventArgs e)
        {
            if (_syncingEntries || sender is not CrosswordEntry entry)
                return;
            // A second tap on the cell being played turns to its other word.
            _isFromTapSameCell = PreviousField == entry.Word;
            // For a cell where two words cross, the other word becomes the one being played; a
            // cell that belongs to only one word keeps that word.
            if (_isFromTapSameCell)
            {
                var other = _wordList.FirstOrDefault(w => w.LetterList.Contains(entry.Word.Word) && w != CurrentWord);
                if (other is not null)
                {
                    _editingWord = Convert.ToInt32(other.WordNumberAssociated);
                    _wordOrientation = other.Orientation;
                }
                _isFromTapSameCell = false;
            }
            // SetCurrentField runs first, so SelectWordField outlines the word it settled on.
            SetCurrentField(entry.Word);
            SelectWordField(entry.Word);
        }

        // The person typed in the grid: the cell keeps the last letter typed (upper case) and becomes the one being played.
        private void EntryField_OnTextChanged(CrosswordEntry entry)
        {
            var field = entry.Word;
            SetCurrentField(field);
            var text = (entry.Text ?? string.Empty).Trim();
            // Only the last typed character counts: an entry holding "ab" leaves "B" in the cell,
            // and an empty or blank entry clears it.
            field.Word.Text = text.Length == 0 ? string.Empty : text.Substring(text.Length - 1).ToUpperInvariant();
            // The entry too keeps that one letter (typing over a letter left both in it).
            ShowLetter(field.Word);
            // A changed letter no longer counts as checked.
            field.IsValidated = false;
        }

        // The person typed in the list view.
        private void ListEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_syncingEntries || sender is not CrosswordEntry entry)
                return;
            // The word is switched before SetCurrentField, so CurrentWord already holds the cell
            // and the list's word stays the one being played.
            _editingWord = Convert.ToInt32(entry.WordNumberAssociated);
            _wordOrientation = entry.Orientation;
            var text = (entry.Text ?? string.Empty).Trim();
            // When the letter changes, the cell's handler copies it into all of its entries, the
            // grid entry included.
            entry.Word.Word.Text = text.Length == 0 ? string.Empty : text.Substring(text.Length - 1).ToUpperInvariant();
            SetCurrentField(entry.Word);
            EntryList_TextChange(entry, e.NewTextValue);
            // Not awaited; AfterListLetterAsync logs its own exceptions.
            _ = AfterListLetterAsync();
        }

        private async Task AfterListLetterAsync()
        {
            // This runs unawaited, so failures are caught and logged here instead of being lost.
            try
            {
                MarkWords();
                ValidateIsCrosswordGridIsCorrect();
                await SaveCrosswordIntoCahce();
            }
            catch (Exception ex)
            {
                await Logger.LogErrorAsync(ex.Message);
            }
        }

        // After a letter: the words' marks (auto-check), the count of correct words, and the next cell of the word.
        private async Task ValidateLettersAndWords()
        {
            MarkWords();
            // Focus moves on only when the current cell has a letter; an emptied cell keeps the
            // focus.
            if (!string.IsNullOrEmpty(PreviousField?.Word.Text))
                FocusNextCellOfWord();
            await Task.CompletedTask;
        }

        private void MarkWords()
        {
            // Recounted on every change; with auto-check off, the marks are left as they are.
            _numberOfCorrectWordsToSaveInCache = CorrectWordNumbers();
            if (AutoCheckWord)
                MarkFullWords();
        }

        // Auto-check: a full word is marked correct or wrong, in the list and on its cells.
        private void MarkFullWords()
        {
            foreach (var word in _wordList)
            {
                // A word that is no longer full loses its Solved or Wrong mark and goes back to
                // InProgress.
                if (!word.IsFull)
                {
                    if (word.Status is CrosswordStatus.Solved or CrosswordStatus.Wrong)
                        word.Status = CrosswordStatus.InProgress;
                    continue;
                }
                word.SetStatusAndGetBack();
            }
            foreach (var field in _crosswordGrid.Where(f => f.EntryView is not null))
            {
                var words = _wordList.Where(w => w.LetterList.Contains(field.Word) && w.IsFull).ToList();
                // A cell in no full word is white; where a correct full across word meets a wrong
                // full down word, the cell shows WrongWordColor.
                field.EntryView.BackgroundColor = words.Count == 0 ? Color.White
                    : words.All(w => w.IsCorrect) ? SolvedWordColor : WrongWordColor;
            }
        }

        /// <summary>
        /// Numbers of the correct words; Convert.ToInt32 throws for a word number that is not
        /// numeric.
        /// </summary>
        private List<int> CorrectWordNumbers() =>
            _wordList.Where(w => w.IsCorrect).Select(w => Convert.ToInt32(w.WordNumberAssociated)).ToList();

        private void FocusNextCellOfWord()
        {
            var word = CurrentWord;
            if (word is null)
                return;
            var position = word.LetterList.IndexOf(PreviousField.Word);
            // Takes the first empty cell after the current one, else simply the next cell: in A _
            // C _ it goes from A to the second cell and from C to the fourth; past the last cell
            // there is none, and the focus stays.
            var next = word.LetterList.Skip(position + 1).FirstOrDefault(c => string.IsNullOrEmpty(c.Text))
                ?? word.LetterList.Skip(position + 1).FirstOrDefault();
            if (next is null)
                return;
            var field = _crosswordGrid.Find(f => f.Word == next);
            SetCurrentField(field);
            // Setting IsFocused can fire the cell's handler, which focuses its grid entry;
            // isFocusProgramatically is true only during that assignment.
            next.IsFocused = isFocusProgramatically = true;
            isFocusProgramatically = false;
            SelectWordField(field);
        }

        // The person pressed backspace: on an empty cell it goes back one cell of the word; the cell is then cleared.
        private void Cell_Backspace(object sender, CrosswordEventArgs e)
        {
            if (sender is not CrosswordEntry entry)
                return;
            SetCurrentField(entry.Word);
            // Backspace on an empty cell moves back one cell of the word and then clears that
            // cell, so in C A _ a backspace on the third cell removes the A.
            if (string.IsNullOrEmpty(e.OldValue) && string.IsNullOrEmpty(entry.Word.Word.Text))
            {
                var word = CurrentWord;
                var position = word?.LetterList.IndexOf(entry.Word.Word) ?? -1;
                // The first cell of a word has no cell before it, so it stays where it is and is
                // cleared again.
                if (position > 0)
                {
                    var previous = _crosswordGrid.Find(f => f.Word == word.LetterList[position - 1]);
                    SetCurrentField(previous);
                    previous.Word.IsFocused = true;
                }
            }
            EntryField_OnBackspace(this, e);
        }

        // Clears the cell being played and saves.
        private void EntryField_OnBackspace(object sender, CrosswordEventArgs e)
        {
            // The cell is found through _currentRow and _currentColumn, which Cell_Backspace may
            // have moved back.
            var field = _crosswordGrid?.Find(f => f.Word.Row == _currentRow && f.Word.Column == _currentColumn);
            if (field is null)
                return;
            field.Word.Text = string.Empty;
            field.IsCorrect = FontCorrectType.Empty;
            MarkWords();
            SelectWordField(field);
            _ = SaveCrosswordIntoCahce();
        }

        // Plays the next (step 1) or previous (step -1) word of the list, from its first empty cell.
        private void MoveToWord(int step)
        {
            if (_wordList is null || _wordList.Count == 0 || _crosswordGrid is null)
                return;
            // Wraps around both ends: with 5 words, step 1 from index 4 gives (4+1+5)%5 = 0 and
            // step -1 from 0 gives 4; with no current word IndexOf is -1, so step 1 gives 0.
            var index = (_wordList.IndexOf(CurrentWord) + step + _wordList.Count) % _wordList.Count;
            var word = _wordList[index];
            _editingWord = Convert.ToInt32(word.WordNumberAssociated);
            _wordOrientation = word.Orientation;
            var cell = word.LetterList.FirstOrDefault(c => string.IsNullOrEmpty(c.Text)) ?? word.LetterList.First();
            var field = _crosswordGrid.Find(f => f.Word == cell);
            SetCurrentField(field);
            // Setting IsFocused lets the cell's handler focus its grid entry.
            cell.IsFocused = true;
            SelectWordField(field);
        }

        // Makes the field the cell being played, in the word being played when it belongs to it, else in its own word.
        private void SetCurrentField(CrosswordFieldModel field)
        {
            if (field is null)
                return;
            // A cell in the word being played keeps that word, so moving along an across word
            // through a crossing does not switch to the down word.
            if (CurrentWord?.LetterList.Contains(field.Word) != true)
            {
                // Otherwise the word whose direction matches the cell's own orientation wins, else
                // any word holding the cell; if there is none, the word being played stays as it
                // was.
                var word = _wordList.FirstOrDefault(w => w.LetterList.Contains(field.Word) && w.Orientation == field.Word.Orientation)
                    ?? _wordList.FirstOrDefault(w => w.LetterList.Contains(field.Word));
                if (word is not null)
                {
                    _editingWord = Convert.ToInt32(word.WordNumberAssociated);
                    _wordOrientation = word.Orientation;
                }
            }
            _currentRow = field.Word.Row;
            _currentColumn = field.Word.Column;
            PreviousField = field;
            Hint = CurrentWord?.Hint;
        }

        #endregion

        #region Helpers

        private void SetBackgroundcColor(CrosswordFieldModel field, CrosswordFieldModel fieldModel, string letterAddedByUser, bool isWordSelected = false)
        {
            if (field?.EntryView is not null)
                SetBackgroundcColor(field.EntryView, fieldModel, letterAddedByUser, isWordSelected);
        }

        // After Check each filled cell shows whether its letter is right or wrong.
        private void ShowCheckedLetters()
        {
            var converter = new CrosswordBackgroundConverter();
            // Only filled cells are coloured, each with the converter's colour for its
            // FontCorrectType.
            foreach (var field in _crosswordGrid.Where(f => f.EntryView is not null && f.IsFull))
                field.EntryView.BackgroundColor = (Color)converter.Convert(field.IsCorrect, typeof(Color), null, CultureInfo.InvariantCulture);
        }

        // Outlines the cells of the word being played.
        private void SelectWordField(Frame frame, bool isWordSelected = false) =>
            SelectWordField(frame?.BindingContext as CrosswordFieldModel ?? PreviousField, isWordSelected);

        private void SelectWordField(CrosswordFieldModel field, bool isWordSelected = false)
        {
            if (_crosswordGrid is null)
                return;
            var word = CurrentWord;
            // All grid frames are redrawn: a green border for cells of the word being played, gray
            // for the rest.
            foreach (var item in _crosswordGrid.Where(f => f.EntryView is not null))
                item.EntryView.BorderColor = word?.LetterList.Contains(item.Word) == true ? Color.Green : Color.Gray;
            // An empty cell announces the word's clue text, and a filled one announces its letter.
            if (field?.EntryView is not null)
                VoiceOver(field.EntryView, string.IsNullOrEmpty(field.Word.Text) ? word?.HintText : field.Word.Text);
        }

        private void VoiceOver(Frame frame, string text)
        {
            VoiceOverText = text;
            Debug.WriteLine($"[crosswords] VoiceOver: {text}");
        }

        // The fields of the word with this number, in the direction being played.
        private IEnumerable<CrosswordFieldModel> GetCrosswordFromSelectedWord(int wordNumber)
        {
            // The word with this number in the direction being played is preferred, else any word
            // with that number; the result is null when none matches.
            var word = _wordList?.FirstOrDefault(w => w.WordNumberAssociated == wordNumber.ToString() && w.Orientation == _wordOrientation)
                ?? _wordList?.FirstOrDefault(w => w.WordNumberAssociated == wordNumber.ToString());
            return word is null ? null : _crosswordGrid.Where(f => word.LetterList.Contains(f.Word)).ToList();
        }

        // The words that go through the given fields.
        private Task<IEnumerable<CrossWordList>> BuildCrosswordWordList(CrosswordModel crossWord, IEnumerable<CrosswordFieldModel> fields)
        {
            var cells = fields?.Select(f => f.Word).ToList() ?? new List<CrosswordItemsModel>();
            // A word is kept when any of its cells is among the given fields; with no crossword
            // the result is null.
            return Task.FromResult<IEnumerable<CrossWordList>>(crossWord?.WordList?.Where(w => w.LetterList.Any(cells.Contains)).ToList());
        }

        // Keeps the letters, the counts and the time in the SQLite cache.
        private async Task SaveCrosswordIntoCahce()
        {
            if (_crossCacheModel is null || _crosswordGrid is null)
                return;
            // Only cells with a letter are stored, each with the row, column and letter that
            // BuildCrosswordGrid uses to put it back.
            var items = _crosswordGrid.Where(f => !string.IsNullOrWhiteSpace(f.Word.Text)).Select(f => new CrosswordItemsModel
            {
                Row = f.Word.Row,
                Column = f.Word.Column,
                Letter = f.Word.Text,
                NumberOfWord = f.NumberOfWord,
                WordNumberAssociated = f.Word.WordNumberAssociated,
                Orientation = f.Word.Orientation,
                WordPosition = f.Word.WordPosition,
                WordLength = f.Word.WordLength
            }).ToList();
            _crossCacheModel.Items = items;
            _lettersToSaveInCache = new List<CrosswordItemsModel>(items);
            // TotalWords, TotalCorrectWords and CrosswordDuration are what the landing page shows
            // as "correct/total" and as the clock time.
            _crossCacheModel.TotalWords = _wordList.Count;
            _crossCacheModel.TotalCorrectWords = _wordList.Count(w => w.IsCorrect);
            _crossCacheModel.NumberOfWords = CorrectWordNumbers();
            _crossCacheModel.CrosswordDuration = CrosswordTime.Ticks;
            await _databaseService.SaveItemAsync(_crossCacheModel);
        }

        #endregion

        #region Views and settings

        // The list view shows when neither the grid, the hints nor the settings do.
        public bool IsListVisible => !IsGridVisble && !IsHintsVisible && !IsSettingsVisble;

        /// <summary>
        /// Each of the three flags raises the change of IsListVisible, which is computed from them.
        /// </summary>
        partial void OnIsGridVisbleChanged(bool value) => OnPropertyChanged(nameof(IsListVisible));

        partial void OnIsHintsVisibleChanged(bool value) => OnPropertyChanged(nameof(IsListVisible));

        partial void OnIsSettingsVisbleChanged(bool value) => OnPropertyChanged(nameof(IsListVisible));

        /// <summary>
        /// The toolkit makes ToggleAutoCheckWordCommand from this method.
        /// </summary>
        [RelayCommand]
        private void ToggleAutoCheckWord() => AutoCheckWord = !AutoCheckWord;

        [RelayCommand]
        private void ToggleCrosswordClock() => ShowCrosswordClock = !ShowCrosswordClock;

        #endregion

        #region Page lifecycle

        public override void OnAppearing()
        {
            base.OnAppearing();
            // The clock restarts only if a timer already exists.
            if (_timer is not null)
                StarTimer();
        }

        // Leaving the page (or covering it with a dialog) stops the clock and keeps the progress. The save is asked for
        // before anything awaits, so the page shown next (the landing) reads the progress saved.
        public override async void OnDisappearing()
        {
            base.OnDisappearing();
            // SaveCrosswordIntoCahce does all its work up to the database write before returning
            // its task, so the duration saved is the one from before StopClock.
            var saved = SaveCrosswordIntoCahce();
            await StopClock();
            try
            {
                // A failed save is logged rather than thrown from this async void method.
                await saved;
            }
            catch (Exception ex)
            {
                await Logger.LogErrorAsync(ex.Message);
            }
        }

        #endregion
    }
}
