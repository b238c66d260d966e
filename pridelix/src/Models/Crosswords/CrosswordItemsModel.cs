using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Utils.Enums;
using pridelix.ViewModels.Common.Enums;
using Xamarin.Forms;

namespace pridelix.Models.Crosswords
{
    /// <summary>
    /// The crossword items model representing one single input/text box in the user interface
    /// </summary>
    public class CrosswordItemsModel : ObservableObject
    {
        /// <summary>
        /// Value, Letter and the position properties change without notification; only Text and
        /// IsFocused notify.
        /// </summary>
        private string _value;
        /// <summary>
        /// The value of the component
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private int _numberOfWord;
        /// <summary>
        /// The number of the word to test if the word is complete
        /// </summary>
        public int NumberOfWord
        {
            get { return _numberOfWord; }
            set { _numberOfWord = value; }
        }
        private int _rowPosition;
        /// <summary>
        /// The row position of this component
        /// </summary>
        public int RowPosition
        {
            get { return _rowPosition; }
            set { _rowPosition = value; }
        }
        private int _columnPosition;
        /// <summary>
        /// The column position of this component
        /// </summary>
        public int ColumnPosition
        {
            get { return _columnPosition; }
            set { _columnPosition = value; }
        }
        // Row and column in the grid (1-based); the same values as RowPosition and ColumnPosition.
        [JsonIgnore]
        public int Row { get => _rowPosition; set => _rowPosition = value; }
        /// <summary>
        /// Row, Column and Letter are aliases kept out of the JSON, so each value is serialized
        /// once, under RowPosition, ColumnPosition or Value.
        /// </summary>
        [JsonIgnore]
        public int Column { get => _columnPosition; set => _columnPosition = value; }
        // A grid cell's answer, or the letter a cache item keeps; the same value as Value.
        [JsonIgnore]
        public string Letter { get => _value; set => _value = value; }

        /// <summary>
        /// Text is serialized, so typed letters are kept in the cached items. SetProperty raises a
        /// change only when the value differs.
        /// </summary>
        private string _text;
        // The letter the person typed in the cell.
        public string Text { get => _text; set => SetProperty(ref _text, value); }

        private bool _isFocused;
        [JsonIgnore]
        public bool IsFocused { get => _isFocused; set => SetProperty(ref _isFocused, value); }

        public string WordNumberAssociated { get; set; } = string.Empty;
        public WordOrientation Orientation { get; set; }
        public int WordPosition { get; set; }
        public int WordLength { get; set; }
        public string HorizontalWordNumber { get; set; }
        public string VerticalWordNumber { get; set; }
        /// <summary>
        /// These display members are left out of the JSON, so items read back from the cache hold
        /// their default values here.
        /// </summary>
        [JsonIgnore]
        public string Word { get; set; }
        [JsonIgnore]
        public bool HasWord { get; set; }
        [JsonIgnore]
        public bool IsUsed { get; set; }
        [JsonIgnore]
        public FieldFontAttributeType Type { get; set; }
        [JsonIgnore]
        public Color BackgroundColor { get; set; }
        [JsonIgnore]
        public CrosswordBorder Border { get; set; }
    }
}
