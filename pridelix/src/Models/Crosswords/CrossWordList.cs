/*
 * Represents one letter cell of a crossword word, with the expected and typed letters exposed as
 * observable properties.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using pridelix.Renderers;

namespace pridelix.Models.Crosswords
{
    public partial class CrossWordList : ObservableObject
    {
        /// <summary>
        /// The comparison is case-sensitive, and a missing user letter counts as a space;
        /// Convert.ToChar throws unless a string has exactly one character.
        /// </summary>
        public bool IsCorrectLetter => Convert.ToChar(CorrectLetter) == (!string.IsNullOrEmpty(LetterAddedByUser) ? Convert.ToChar(LetterAddedByUser) : ' ');

        [ObservableProperty]
        CrosswordEntry entryField;
        [ObservableProperty]
        string correctLetter;
        [ObservableProperty]
        string letterAddedByUser;
        [ObservableProperty]
        int letterPosition;
    }
}
