namespace pridelix.Models.Crosswords
{
    /// <summary>
    /// The crossword items model representing one single input/text box in the user interface
    /// </summary>
    public class CrosswordItemsModel
    {
        private string _value;
        /// <summary>
        /// The value of the component
        /// </summary>
        public string Value
        {
            set { _value = value; }
        }
        private int _numberOfWord;
        /// <summary>
        /// The number of the word to test if the word is complete
        /// </summary>
        public int NumberOfWord
        {
            set { _numberOfWord = value; }
        }
        private int _rowPosition;
        /// <summary>
        /// The row position of this component
        /// </summary>
        public int RowPosition
        {
            set { _rowPosition = value; }
        }
        private int _columnPosition;
        /// <summary>
        /// The column position of this component
        /// </summary>
        public int ColumnPosition
        {
            set { _columnPosition = value; }
        }
    }
}
