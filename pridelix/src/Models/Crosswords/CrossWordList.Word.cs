/*
 * Models one crossword word and derives its state from its cells. IsFull and IsCorrect compare the
 * cells' typed text with their letters, and SetStatusAndGetBack turns that into a status. The
 * Set...WordNumber methods stamp the word's number on each cell for its direction. Because cells
 * are shared, a cell crossed by two words gets its horizontal number from one word and its
 * vertical number from the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Utils;
using pridelix.Utils.Enums;
using pridelix.ViewModels.Common.Enums;

namespace pridelix.Models.Crosswords
{
    // One word of the crossword: its number, direction, clue and cells (the cells are shared with the crossing words).
    public partial class CrossWordList
    {
        public string WordNumberAssociated { get; set; } = string.Empty;
        public WordOrientation Orientation { get; set; }
        public List<CrosswordItemsModel> LetterList { get; set; } = new List<CrosswordItemsModel>();
        public HintModel Hint { get; set; }
        // The number of the word, as the hints count them.
        public int WordPosition { get; set; }
        public Separator Separator { get; set; }
        public bool IsValidated { get; set; }

        /// <summary>
        /// The source generator turns this field into an observable Status property that raises
        /// change notifications. Bound views therefore update when SetStatusAndGetBack changes it.
        /// </summary>
        [ObservableProperty]
        CrosswordStatus status;

        public string Word => WordNumberAssociated;
        public string HintText => Hint?.Hint;
        public string HorizontalWordNumber => Orientation == WordOrientation.Horizontal ? WordNumberAssociated : string.Empty;
        public string VerticalWordNumber => Orientation == WordOrientation.Vertical ? WordNumberAssociated : string.Empty;
        /// <summary>
        /// 0 for horizontal, 1 for any other orientation.
        /// </summary>
        public int WordOrientationNumber => Orientation == WordOrientation.Horizontal ? 0 : 1;

        /// <summary>
        /// An empty word is never full, so it can never count as correct.
        /// </summary>
        public bool IsFull => LetterList.Count > 0 && LetterList.All(l => !string.IsNullOrWhiteSpace(l.Text));
        /// <summary>
        /// The comparison is case-insensitive and trimmed, so a cell typed " a" matches the letter
        /// "A".
        /// </summary>
        public bool IsCorrect => IsFull && LetterList.All(l => string.Equals(l.Text?.Trim(), l.Letter, StringComparison.OrdinalIgnoreCase));

        public void SetVerticalWordNumberAssociated()
        {
            if (Orientation == WordOrientation.Vertical)
                LetterList.ForEach(l => l.VerticalWordNumber = WordNumberAssociated);
        }

        public void SetHorizontalWordNumberAssociated()
        {
            if (Orientation == WordOrientation.Horizontal)
                LetterList.ForEach(l => l.HorizontalWordNumber = WordNumberAssociated);
        }

        public OperationResult<bool> SetVerticalFieldWordNumber() => SetFieldWordNumber(WordOrientation.Vertical);

        public OperationResult<bool> SetHorizontalFieldWordNumber() => SetFieldWordNumber(WordOrientation.Horizontal);

        OperationResult<bool> SetFieldWordNumber(WordOrientation orientation)
        {
            // A word of the other direction, or one with no cells, fails and stamps nothing.
            if (Orientation != orientation || LetterList.Count == 0)
                return OperationResult<bool>.Fail($"Word {WordNumberAssociated} is not {orientation}");
            // Both setters run, but each checks Orientation, so only the one matching the word
            // writes to the cells.
            SetVerticalWordNumberAssociated();
            SetHorizontalWordNumberAssociated();
            return OperationResult<bool>.Success(true);
        }

        // Sets the word's status from its cells and tells whether the word is solved.
        public OperationResult<bool> SetStatusAndGetBack()
        {
            // An empty word fails and leaves Status unchanged.
            if (LetterList.Count == 0)
                return OperationResult<bool>.Fail($"Word {WordNumberAssociated} has no letters");
            // Checked in order: all cells right is Solved, full but wrong is Wrong, some text is
            // InProgress, none is NotStarted. For example, "C", "A", "" for CAT gives InProgress.
            Status = IsCorrect ? CrosswordStatus.Solved
                : IsFull ? CrosswordStatus.Wrong
                : LetterList.Any(l => !string.IsNullOrWhiteSpace(l.Text)) ? CrosswordStatus.InProgress : CrosswordStatus.NotStarted;
            // The result is true only when the word is solved; a wrong or partial word still
            // succeeds, with false.
            return OperationResult<bool>.Success(Status == CrosswordStatus.Solved);
        }
    }
}
