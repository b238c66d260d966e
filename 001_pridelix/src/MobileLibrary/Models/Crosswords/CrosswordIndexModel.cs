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

        public int Id { set => id = value; }
        public string Name { set => name = value; }
        public string DatePublic { set => datePublic = value; }
        public string Image { set => image = value; }
        public int WordCount { set => wordCount = value; }

        public DateTime Date => DateTime.Parse(datePublic);
    }
}
