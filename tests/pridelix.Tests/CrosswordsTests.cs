/*
 * Drives the crossword feature end to end through a started AppHost, acting on view models and
 * views as a person would. Each test reaches the dashboard's Crosswords landing view model and
 * opens a puzzle by setting the tab list's SelectedItem. It types into grid cells by writing
 * EntryField.Text, then waits with UntilAsync for the view models to react. Helpers find cells by
 * row and column and words by number and orientation, and render a word with dots for blanks so
 * partial progress compares as a string. Progress lives in a local Database that a test can seed
 * before start, or read back through a fresh connection as a restarted app would.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using pridelix.AppResources;
using pridelix.CustomEventArgs;
using pridelix.Dialogs.CrosswordHintShow;
using pridelix.Interfaces.Essentials;
using pridelix.Interfaces.Services.LocalCache;
using pridelix.Models.Crosswords;
using pridelix.Services.LocalCache;
using pridelix.Utils.Enums;
using pridelix.ViewModels.Common;
using pridelix.ViewModels.Dashboard;
using pridelix.ViewModels.Dialogs;
using pridelix.Views.Pages.Common;
using pridelix.Views.Templates;
using Xamarin.Forms;
using Xunit;

namespace pridelix.Tests
{
    // Crosswords: the landing list, play (grid, list, check, auto-check, settings, clock, completion), the progress cache and resume.
    // Sample puzzles: #101 (2024-05-20) VOTER across 1, VETO down 1, RACES down 2, WINS across 3; #102 (2024-05-21) POLLS, PARTY, SEATS.
    public class CrosswordsTests
    {
        /// <summary>
        /// Solution letters of puzzle 101 keyed by (row, column), 15 cells in all, which is the
        /// grid size the play test asserts. A crossing cell appears once: (1,1) serves VOTER and
        /// VETO, (1,5) VOTER and RACES, (5,5) RACES and WINS.
        /// </summary>
        static readonly Dictionary<(int, int), string> Answers101 = new Dictionary<(int, int), string>
        {
            [(1, 1)] = "V", [(1, 2)] = "O", [(1, 3)] = "T", [(1, 4)] = "E", [(1, 5)] = "R",
            [(2, 1)] = "E", [(3, 1)] = "T", [(4, 1)] = "O",
            [(2, 5)] = "A", [(3, 5)] = "C", [(4, 5)] = "E", [(5, 5)] = "S",
            [(5, 2)] = "W", [(5, 3)] = "I", [(5, 4)] = "N",
        };

        /// <summary>
        /// Casts ShownViewModel to the dashboard, so it only works while the dashboard is the shown
        /// page; the null check covers the index still loading.
        /// </summary>
        static async Task<CrosswordsLandingPageViewModel> Landing(AppHost host)
        {
            var landing = ((DashboardViewModel)host.ShownViewModel).CrosswordsViewModel;
            await host.UntilAsync(() => landing.Crosswords?.Count == 2, "crossword index loaded");
            return landing;
        }

        // The list of the dashboard's Crosswords tab.
        static CollectionView TabList(AppHost host) =>
            ((CrosswordsViewTemplate)((DashboardViewModel)host.ShownViewModel).MainTabview.Items.Last().Content).FindByName<CollectionView>("CrosswordsList");

        // Opens a crossword as a tap on its row in the dashboard's Crosswords tab does, and waits for its grid.
        static async Task<CrosswordsPageViewModel> Open(AppHost host, int id)
        {
            var landing = await Landing(host);
            // Setting SelectedItem triggers the navigation a tap would; the item is taken from
            // landing.Crosswords, the same collection the list uses as ItemsSource.
            TabList(host).SelectedItem = landing.Crosswords.Single(c => c.Id == id);
            // Waits for every field's EntryField as well as the page, because Type writes through
            // EntryField.Text and would fail on a cell not yet bound.
            await host.UntilAsync(() => host.ShownPage is CrosswordsPage page && page.BindingContext is CrosswordsPageViewModel vm
                && vm.CrosswordGrid?.All(f => f.EntryField != null) == true, "crossword grid shown");
            return (CrosswordsPageViewModel)host.ShownViewModel;
        }

        /// <summary>
        /// Single throws when no cell or several sit at that position, so a wrong coordinate fails
        /// the test loudly.
        /// </summary>
        static CrosswordFieldModel Cell(CrosswordsPageViewModel vm, int row, int column) =>
            vm.CrosswordGrid.Single(f => f.Word.Row == row && f.Word.Column == column);

        // The person types a letter into a grid cell.
        static void Type(CrosswordsPageViewModel vm, int row, int column, string letter) => Cell(vm, row, column).EntryField.Text = letter;

        /// <summary>
        /// WordNumberAssociated is a string, so callers pass numbers such as "1" or "3".
        /// </summary>
        static CrossWordList Word(CrosswordsPageViewModel vm, string number, WordOrientation orientation) =>
            vm.WordList.Single(w => w.WordNumberAssociated == number && w.Orientation == orientation);

        /// <summary>
        /// For VETO with only V and E typed this yields "VE..".
        /// </summary>
        static string Letters(CrossWordList word) => string.Concat(word.LetterList.Select(l => string.IsNullOrEmpty(l.Text) ? "." : l.Text));

        /// <summary>
        /// Follows the dialog's own order: open, flip a toggle only where its current value
        /// differs, then save. An unconditional toggle would invert a setting that already matched.
        /// </summary>
        static async Task ChangeSettings(CrosswordsPageViewModel vm, bool autoCheck, bool clock)
        {
            await vm.ShowSettingsDialogCommand.ExecuteAsync(null);
            if (vm.AutoCheckWord != autoCheck)
                vm.ToggleAutoCheckWordCommand.Execute(null);
            if (vm.ShowCrosswordClock != clock)
                vm.ToggleCrosswordClockCommand.Execute(null);
            await vm.SaveSettingsCommand.ExecuteAsync(null);
        }

        [Fact]
        public async Task Landing_ListsTheIndexWithSavedProgress_AndOpensACrossword()
        {
            // The callback runs before the app loads, so the seeded row is already stored when the
            // landing reads progress; the environment variable points Database at an appdata
            // folder beside the data path.
            using var host = AppHost.Start(data =>
            {
                // Progress saved by an earlier run: two letters of #101 and 95 seconds.
                Environment.SetEnvironmentVariable("PRIDELIX_APPDATA", Path.Combine(Path.GetDirectoryName(data), "appdata"));
                // Blocks on the save because the setup callback is a synchronous action.
                new Database().SaveItemAsync(new CrosswordCacheModel
                {
                    Id = "101", TotalWords = 4, TotalCorrectWords = 1, CrosswordDuration = TimeSpan.FromSeconds(95).Ticks,
                    Items = new List<CrosswordItemsModel> { new CrosswordItemsModel { Row = 1, Column = 1, Letter = "V" }, new CrosswordItemsModel { Row = 1, Column = 2, Letter = "O" } }
                }).GetAwaiter().GetResult();
            });

            var landing = await Landing(host);
            // The landing's collection is the tab list's ItemsSource itself, not a copy.
            Assert.Same(landing.Crosswords, TabList(host).ItemsSource);
            var played = landing.Crosswords.Single(c => c.Id == 101);
            var fresh = landing.Crosswords.Single(c => c.Id == 102);
            Assert.Equal(("Daily Crossword #101", "2024-05-20", 4), (played.Name, played.DatePublic, played.WordCount));
            Assert.Equal(("Daily Crossword #102", "2024-05-21", 3), (fresh.Name, fresh.DatePublic, fresh.WordCount));
            var images = new[] { ImageResources.CrossWordImageOne, ImageResources.CrossWordImageTwo, ImageResources.CrossWordImageThree, ImageResources.CrossWordImageFour };
            Assert.All(landing.Crosswords, c => Assert.Contains(c.Image, images));
            // "1/4" comes from the seeded TotalCorrectWords 1 over TotalWords 4, and the time from
            // the seeded 95 seconds in ticks.
            Assert.Equal((CrosswordStatus.InProgress, "1/4", TimeSpan.FromSeconds(95), true), (played.Status, played.NumberOfWordsFormated, played.CrosswordTime, played.ShowTime));
            // #102 has no saved row, so it counts 0 of its 3 words and hides its time.
            Assert.Equal((CrosswordStatus.NotStarted, "0/3", false), (fresh.Status, fresh.NumberOfWordsFormated, fresh.ShowTime));

            var vm = await Open(host, 101);
            Assert.Equal(101, vm.CrosswordNumber);
            // The seeded V and O at (1,1) and (1,2) reappear as the start of across 1.
            Assert.Equal("VO...", Letters(Word(vm, "1", WordOrientation.Horizontal)));
            // Compares with >= because a running clock may already be past the restored 95
            // seconds.
            await host.UntilAsync(() => vm.CrosswordTime >= TimeSpan.FromSeconds(95), "saved time restored");
        }

        [Fact]
        public async Task ProgressCache_SurvivesARestart()
        {
            using var host = AppHost.Start();
            var saved = new CrosswordCacheModel
            {
                Id = "102", IsComplete = true, IsValidated = true, IsCorrect = false, TotalWords = 3, TotalCorrectWords = 2,
                CrosswordDuration = TimeSpan.FromMinutes(3).Ticks, NumberOfWords = new List<int> { 1, 2 },
                Items = new List<CrosswordItemsModel> { new CrosswordItemsModel { Row = 1, Column = 1, Letter = "P", WordNumberAssociated = "1", Orientation = WordOrientation.Horizontal } }
            };
            // Saves through the app's own database service, the same path the crossword page uses.
            await host.Resolve<IDatabaseService>().SaveItemAsync(saved);

            // Dropping pooled connections makes the next read open a new connection, as after a
            // restart.
            SQLite.SQLiteAsyncConnection.ResetPool();
            var read = await new Database().GetItemAsync<CrosswordCacheModel>("102");

            // Checks the scalar fields round-trip, then the int list and the nested item with its
            // enum.
            Assert.Equal((true, true, false, 3, 2, TimeSpan.FromMinutes(3).Ticks), (read.IsComplete, read.IsValidated, read.IsCorrect, read.TotalWords, read.TotalCorrectWords, read.CrosswordDuration));
            Assert.Equal(new List<int> { 1, 2 }, read.NumberOfWords);
            var item = Assert.Single(read.Items);
            Assert.Equal((1, 1, "P", "1", WordOrientation.Horizontal), (item.Row, item.Column, item.Letter, item.WordNumberAssociated, item.Orientation));
        }

        [Fact]
        public async Task Play_FillsTheGridToCompletion_AndTheLandingShowsItSolved()
        {
            using var host = AppHost.Start();
            var vm = await Open(host, 101);
            await ChangeSettings(vm, autoCheck: false, clock: true);

            // 15 cells, one per letter of Answers101.
            Assert.Equal(15, vm.CrosswordGrid.Count);
            Assert.All(vm.CrosswordGrid, f => Assert.Equal(string.Empty, f.Word.Text));
            // Only word starts carry a number: (1,1) is number 1 for both across and down, (1,5)
            // is 2 and (5,2) is 3.
            Assert.Equal(new[] { (1, 1, 1), (1, 5, 2), (5, 2, 3) }, vm.CrosswordGrid.Where(f => f.NumberOfWord > 0).Select(f => (f.Word.Row, f.Word.Column, f.NumberOfWord)));
            // Four words from three numbers, because number 1 starts two words.
            Assert.Equal(4, vm.TotalOfWords);
            Assert.Equal(4, vm.Hints.Count);

            // A letter typed over another (the iOS field then holds both): the cell keeps the one typed last.
            Type(vm, 1, 1, "V");
            // "Vv" is the field after a second keystroke; the assertion shows the last character
            // kept, upper-cased, and written back to the field.
            Type(vm, 1, 1, "Vv");
            Assert.Equal(("V", "V"), (Cell(vm, 1, 1).Word.Text, Cell(vm, 1, 1).EntryField.Text));
            // Possible only because ChangeSettings turned the clock on.
            await host.UntilAsync(() => vm.CrosswordTime >= TimeSpan.FromSeconds(1), "clock running");
            // Letters are typed in lower case; the stored word later reads "VOTER", so case does
            // not block completion.
            foreach (var answer in Answers101)
                Type(vm, answer.Key.Item1, answer.Key.Item2, answer.Value.ToLowerInvariant());

            // Completion needs all 15 cells right; the dialog flag and IsCompleteAndCorrect are
            // awaited together.
            await host.UntilAsync(() => vm.IsCompleteAndCorrect && vm.ShowCompleteDialog, "completion dialog");
            // Once solved the clock stays stopped, whatever is typed after.
            var solvedIn = vm.CrosswordTime;
            Type(vm, 5, 2, "WW");
            // Waits over two seconds, long enough for a still-running clock to move CrosswordTime.
            await Task.Delay(2200);
            Assert.Equal(solvedIn, vm.CrosswordTime);

            // After a correct fill, a check marks every word Solved.
            await vm.CheckCrossWordCommand.ExecuteAsync(true);
            Assert.All(vm.WordList, w => Assert.Equal(CrosswordStatus.Solved, w.Status));
            Assert.Equal("VOTER", Letters(Word(vm, "1", WordOrientation.Horizontal)));

            // Leaving the page stores progress; the landing updates asynchronously, hence the wait
            // before reading "4/4".
            await vm.NavigateBackCommand.ExecuteAsync(null);
            var landing = await Landing(host);
            await host.UntilAsync(() => landing.Crosswords.Single(c => c.Id == 101).Status == CrosswordStatus.Solved, "landing shows #101 solved");
            Assert.Equal("4/4", landing.Crosswords.Single(c => c.Id == 101).NumberOfWordsFormated);
        }

        [Fact]
        public async Task AutoCheck_MarksAWrongWordAndARightOne_BackspaceClearsAndMovesBack()
        {
            using var host = AppHost.Start();
            var vm = await Open(host, 101);
            await ChangeSettings(vm, autoCheck: true, clock: false);
            // The auto-check choice is persisted to secure storage by the save command.
            Assert.True(host.Resolve<ISecureStorageService>().CrosswordAutocheck);
            Assert.True(vm.IsGridVisble);

            // Typing A for O fills down 1 wrongly; with auto-check on, the word turns Wrong right
            // after its last cell, without any check command.
            Type(vm, 1, 1, "V"); Type(vm, 2, 1, "E"); Type(vm, 3, 1, "T"); Type(vm, 4, 1, "A");
            Assert.Equal(CrosswordStatus.Wrong, Word(vm, "1", WordOrientation.Vertical).Status);

            // Backspace on the filled last cell clears it (the field deletes the letter, then tells what it held);
            // on the then empty cell it goes back and clears the one before.
            var last = Cell(vm, 4, 1).EntryField;
            // The field's own order is copied: text cleared first, then OnBackspace carrying the
            // deleted letter.
            last.Text = string.Empty;
            last.OnBackspace(new CrosswordEventArgs("A", string.Empty));
            // A backspace that deleted a letter only clears that cell; PreviousField stays on row
            // 4.
            Assert.Equal(("VET.", 4), (Letters(Word(vm, "1", WordOrientation.Vertical)), vm.PreviousField.Word.Row));
            // An empty old value means the cell was already blank, so the page steps back to (3,1)
            // and clears T.
            last.OnBackspace(new CrosswordEventArgs(string.Empty, string.Empty));
            Assert.Equal("VE..", Letters(Word(vm, "1", WordOrientation.Vertical)));
            Assert.Equal((3, 1), (vm.PreviousField.Word.Row, vm.PreviousField.Word.Column));

            // Retyping T and O solves down 1, while down 2, never touched, stays NotStarted.
            Type(vm, 3, 1, "T"); Type(vm, 4, 1, "O");
            Assert.Equal(CrosswordStatus.Solved, Word(vm, "1", WordOrientation.Vertical).Status);
            Assert.Equal(CrosswordStatus.NotStarted, Word(vm, "2", WordOrientation.Vertical).Status);
        }

        [Fact]
        public async Task Check_MarksWrongWords_AndShowsAHintThatCloses()
        {
            using var host = AppHost.Start();
            var vm = await Open(host, 102);
            await ChangeSettings(vm, autoCheck: false, clock: false);
            // Fills across 1 of #102 as POLLZ: all cells filled but the last letter wrong.
            foreach (var (column, letter) in new[] { (1, "P"), (2, "O"), (3, "L"), (4, "L"), (5, "Z") })
                Type(vm, 1, column, letter);
            // Without auto-check a full but wrong word stays NotStarted until a check runs.
            Assert.Equal(CrosswordStatus.NotStarted, Word(vm, "1", WordOrientation.Horizontal).Status);

            await vm.CheckCrossWordCommand.ExecuteAsync(true);

            // Each filled cell shows whether its letter is right; an empty one stays white.
            Assert.Equal((Color.FromHex("#e1f7e7"), Color.FromHex("#f7e1e1"), Color.White),
                (Cell(vm, 1, 1).EntryView.BackgroundColor, Cell(vm, 1, 5).EntryView.BackgroundColor, Cell(vm, 2, 1).EntryView.BackgroundColor));
            Assert.Equal(CrosswordStatus.Wrong, Word(vm, "1", WordOrientation.Horizontal).Status);
            // Down 1 shares only the P, so it is partly filled and InProgress rather than Wrong.
            Assert.Equal(CrosswordStatus.InProgress, Word(vm, "1", WordOrientation.Vertical).Status);
            Assert.False(vm.IsCompleteAndCorrect);
            // A check that finds a wrong word opens a hint dialog with that word's HintText.
            await host.UntilAsync(() => host.ShownPage is CrosswordHintDialog, "hint dialog");
            var hint = (CrosswordHintDialogViewModel)host.ShownViewModel;
            Assert.Equal(Word(vm, "1", WordOrientation.Horizontal).HintText, hint.Hint);
            hint.CloseDialogCommand.Execute(null);
            await host.UntilAsync(() => host.ShownPage is CrosswordsPage, "back on the crossword");
        }

        [Fact]
        public async Task Reopening_ResumesLettersAndTime_ListAndHintsShowTheWords()
        {
            using var host = AppHost.Start();
            var vm = await Open(host, 101);
            await ChangeSettings(vm, autoCheck: false, clock: true);
            // Types the first two letters of across 3.
            Type(vm, 5, 2, "W"); Type(vm, 5, 3, "I");
            await host.UntilAsync(() => vm.CrosswordTime >= TimeSpan.FromSeconds(1), "clock running");

            // The list view writes into the same cells; the hints list shows each clue with its number.
            await vm.ShowListCommand.ExecuteAsync(null);
            Assert.True(vm.IsListVisible && !vm.IsGridVisble);
            await vm.ShowHintListCommand.ExecuteAsync(null);
            Assert.True(vm.IsHintsVisible);
            // Across 3's clue carries number 3, as in the grid.
            Assert.Contains(vm.Hints, h => h.Number == 3 && h.Hint == "Victories at the polls");
            await vm.HideHintListCommand.ExecuteAsync(null);

            await vm.NavigateBackCommand.ExecuteAsync(null);
            // Read after leaving, so it is the time the page had when progress was stored.
            var left = vm.CrosswordTime;
            var reopened = await Open(host, 101);

            // A new view model instance, so letters and time must come from the cache.
            Assert.NotSame(vm, reopened);
            Assert.Equal("WI..", Letters(Word(reopened, "3", WordOrientation.Horizontal)));
            // The lower bound allows up to one second between the time read here and the time
            // stored.
            await host.UntilAsync(() => reopened.CrosswordTime >= TimeSpan.FromSeconds(1) && reopened.CrosswordTime >= left - TimeSpan.FromSeconds(1), $"time restored after {left}");
        }
    }
}
