/*
 * Describes one crossword in the index: its id, name, publish date, image and word count. It also
 * carries observable progress such as status, counts of correct and total words, a formatted
 * count, and elapsed time.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Utils.Enums;

namespace pridelix.Models.Crosswords
{
    public partial class CrosswordIndexModel : ObservableObject
    {
        int id;
        string name;
        string datePublic;
        string image;
        int wordCount;

        [ObservableProperty]
        CrosswordStatus status;

        /// <summary>
        /// The generator builds NumberOfCorrectWords from this field, and the count starts at 0.
        /// </summary>
        [ObservableProperty]
        public int numberOfCorrectWords = 0;

        [ObservableProperty]
        public int numberOfWords = 0;

        [ObservableProperty]
        public string numberOfWordsFormated;
        
        [ObservableProperty]
        public bool isCorrect = false;

        [ObservableProperty]
        TimeSpan crosswordTime;

        [ObservableProperty]
        bool showTime;

        public int Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string DatePublic { get => datePublic; set => datePublic = value; }
        /// <summary>
        /// Only Image uses SetProperty, so among the hand-written properties only it raises
        /// PropertyChanged, and only when the value actually changes.
        /// </summary>
        public string Image { get => image; set => SetProperty(ref image, value); }
        public int WordCount { get => wordCount; set => wordCount = value; }

        /// <summary>
        /// Parsed on every read using the current culture; it throws if datePublic is null or
        /// cannot be parsed.
        /// </summary>
        public DateTime Date => DateTime.Parse(datePublic);

        // The kind of puzzle; the index gives none, so every crossword is a standard one (0).
        public int Crosswordid { get; set; }
    }
}
