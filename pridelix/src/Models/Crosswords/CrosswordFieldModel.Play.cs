using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Utils.Enums;

namespace pridelix.Models.Crosswords
{
    public partial class CrosswordFieldModel
    {
        // The cell's letter compared with its answer.
        [ObservableProperty]
        FontCorrectType isCorrect;

        public bool IsValidated { get; set; }

        /// <summary>
        /// A cell is full once its item's Text has a non-blank character. A cell without an item
        /// never counts as full.
        /// </summary>
        public bool IsFull => !string.IsNullOrWhiteSpace(Word?.Text);

        public string WordNumberAssociated => Word?.WordNumberAssociated;

        public CrosswordBorder Border => Word?.Border;

        // The cell's own item, for the word position it has in its word.
        public List<CrosswordItemsModel> GetLettersToMach => Word is null ? new List<CrosswordItemsModel>() : new List<CrosswordItemsModel> { Word };
    }
}
