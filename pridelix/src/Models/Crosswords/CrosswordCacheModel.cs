using SQLite;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace pridelix.Models.Crosswords
{
    /// <summary>
    /// The crossword model used for displaying and playing the crosswords
    /// </summary>
    public class CrosswordCacheModel
    {
        /// <summary>
        /// Id is the SQLite primary key, so each id can hold only one stored row.
        /// </summary>
        private string _id;
        /// <summary>
        /// The id of the crossword
        /// </summary>
        [PrimaryKey]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private bool _isComplete;
        /// <summary>
        /// Boolean used when all of the words are complete to validate the crossword possibility
        /// </summary>
        public bool IsComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }
        private bool _isValidated;
        /// <summary>
        /// Boolean used when the crossword is validated after an complete attempt
        /// </summary>
        public bool IsValidated
        {
            get { return _isValidated; }
            set { _isValidated = value; }
        }
        private bool _isCorrect;
        /// <summary>
        /// Boolean used when all of the words are complete and correct after the validation
        /// </summary>
        public bool IsCorrect
        {
            get { return _isCorrect; }
            set { _isCorrect = value; }
        }
        private bool _isTimeCompletedSaved;
        /// <summary>
        /// Boolean used when all of the words are complete to save the crossword resolution time
        /// </summary>
        public bool IsTimeCompletedSaved
        {
            get { return _isTimeCompletedSaved; }
            set { _isTimeCompletedSaved = value; }
        }
        private int _totalWords;
        /// <summary>
        /// The total number of words of the crossword
        /// </summary>
        public int TotalWords
        {
            get { return _totalWords; }
            set { _totalWords = value; }
        }
        private int _totalCorrectWords;
        /// <summary>
        /// The total correct words after the current attempt, used when all of the words are complete
        /// </summary>
        public int TotalCorrectWords
        {
            get { return _totalCorrectWords; }
            set { _totalCorrectWords = value; }
        }
        private long _crosswordDuration;
        /// <summary>
        /// The resolution time of the crossword
        /// </summary>
        public long CrosswordDuration
        {
            get { return _crosswordDuration; }
            set { _crosswordDuration = value; }
        }
        /// <summary>
        /// _itemsBlob holds the raw stored JSON. Items parses it on first read, and after that
        /// ItemsBlob is rebuilt from the list.
        /// </summary>
        private string _itemsBlob;
        /// <summary>
        /// The items of the crossword converted as one single string for database saving purposes
        /// </summary>
        [JsonIgnore]
        public string ItemsBlob
        {
            // Once Items holds a list, every read serializes that list, so edits to the items are
            // what get saved and a value set through the setter is ignored. Before that, the
            // stored text passes through untouched.
            get { return _items == null ? _itemsBlob : System.Text.Json.JsonSerializer.Serialize(_items); }
            set { _itemsBlob = value; }
        }
        private string _numberOfWordsBlob;
        /// <summary>
        /// The number of words of the crossword converted as one single string for database saving purposes
        /// </summary>
        [JsonIgnore]
        public string NumberOfWordsBlob
        {
            get { return _numberOfWords == null ? _numberOfWordsBlob : System.Text.Json.JsonSerializer.Serialize(_numberOfWords); }
            set { _numberOfWordsBlob = value; }
        }
        /// <summary>
        /// Not a column of its own ([Ignore]); it reaches the database only through
        /// NumberOfWordsBlob.
        /// </summary>
        private List<int> _numberOfWords;
        /// <summary>
        /// The number of words of the crossword
        /// </summary>
        [Ignore]
        public List<int> NumberOfWords
        {
            // Parsed lazily on first read and then cached. A null or empty blob gives null, and
            // because ??= retries while the field is null, a blob set later is still picked up.
            // Once a list is cached, later blob changes are not.
            get { return _numberOfWords ??= string.IsNullOrEmpty(_numberOfWordsBlob) ? null : System.Text.Json.JsonSerializer.Deserialize<List<int>>(_numberOfWordsBlob); }
            set { _numberOfWords = value; }
        }
        /// <summary>
        /// Returns the total of correct words of the crossword
        /// </summary>
        [Ignore]
        public int TotalOfCorrectWords { get => _totalCorrectWords; }
        private List<CrosswordItemsModel> _items;
        /// <summary>
        /// The items of the crossword
        /// </summary>
        [Ignore]
        public List<CrosswordItemsModel> Items
        {
            // Same lazy rule as NumberOfWords: parsed once from _itemsBlob, null for a null or
            // empty blob, and blob changes are ignored once a list is cached.
            get { return _items ??= string.IsNullOrEmpty(_itemsBlob) ? null : System.Text.Json.JsonSerializer.Deserialize<List<CrosswordItemsModel>>(_itemsBlob); }
            set { _items = value; }
        }
        /// <summary>
        /// The words of the crossword while it is played (not stored)
        /// </summary>
        [Ignore]
        public List<CrossWordList> ListQuestions { get; set; }
        /// <summary>
        /// The hints of the crossword while it is played (not stored)
        /// </summary>
        [Ignore]
        public List<HintModel> Hints { get; set; }
    }
}
