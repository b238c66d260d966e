/*
 * Carries the state of one crossword field: its grid position, numbering, orientation and hint,
 * the words and letters it crosses, and the Xamarin.Forms views drawn for it. Values arrive
 * through setter-only properties, and only NumberOfWord, Word, EntryField and EntryView can be
 * read back. The class is partial so the MVVM toolkit's source generator can add RowColor and
 * LetterAddedByUser. Those two raise property-change notifications when set, unlike the plain
 * properties.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Renderers;
using pridelix.Utils.Enums;
using Xamarin.Forms;

namespace pridelix.Models.Crosswords
{
    public partial class CrosswordFieldModel : ObservableObject
    {
        int globalNumberOfWord;
        int localNumberOfWord;    
        int gridRowPosition;    
        int gridColumnPosition;
        int secondaryNumberOfWord;
        bool isFirtsLetter;
        bool isWordCorrect;
        string id;
        string correctLetter;
        CrosswordItemsModel word;
        HintModel hint;
        CrosswordEntry entryField;
        Frame entryView;
        BoxView numberOfWordView;
        BoxView frontView;
        List<int> numbersOfCrossedWord;
        List<(int, string)> crossedLettersColumns;
        List<(int, string)> crossedLettersRows;
        List<CrosswordFieldModel> crossedWords;
        WordOrientation orientation;
        List <CrossWordList> letterList;

        public int LocalNumberOfWord { set => localNumberOfWord = value; }
        /// <summary>
        /// This is the public name for the global number; the local number is kept separately in
        /// localNumberOfWord.
        /// </summary>
        public int NumberOfWord { get => globalNumberOfWord; set => globalNumberOfWord = value; }
        public int GridRowPosition { set => gridRowPosition = value; }
        public int GridColumnPosition { set => gridColumnPosition = value; }
        public int SecondaryNumberOfWord { set => secondaryNumberOfWord = value; }
        public bool IsFirtsLetter { set => isFirtsLetter = value; }
        public bool IsWordCorrect { set => isWordCorrect = value; }
        public string Id {set => id = value; }
        public string CorrectLetter {set => correctLetter = value; }
        public CrosswordItemsModel Word { get => word; set => word = value; }
        public HintModel Hint { set => hint = value; }
        public CrosswordEntry EntryField { get => entryField; set => entryField = value; }
        public Frame EntryView { get => entryView; set => entryView = value; }
        public BoxView NumberOfWordView { set => numberOfWordView = value; }
        public BoxView FrontView { set => frontView = value; }
        public List<int> NumbersOfCrossedWord { set => numbersOfCrossedWord = value; }
        public List<(int, string)> CrossedLettersColumns { set => crossedLettersColumns = value; }
        public List<(int, string)> CrossedLettersRows { set => crossedLettersRows = value; }
        public List<CrosswordFieldModel> CrossedWords { set => crossedWords = value; }
        public WordOrientation Orientation { set => orientation = value; }
        public  List<CrossWordList> LetterList { set => letterList = value; }

        /// <summary>
        /// Compares against the letter given through the CorrectLetter setter, using the same rules
        /// as CrossWordList. The match is case-sensitive, a blank user letter counts as a space,
        /// and any string that is not one character makes Convert.ToChar throw.
        /// </summary>
        public bool IsCorrectLetter => Convert.ToChar(correctLetter) == (!string.IsNullOrEmpty(LetterAddedByUser) ? Convert.ToChar(LetterAddedByUser) : ' ');
        [ObservableProperty]
        Color rowColor;
        [ObservableProperty]
        string letterAddedByUser;
    }
}
