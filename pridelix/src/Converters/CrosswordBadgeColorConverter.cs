/*
 * Picks a badge colour from a CrosswordStatus. Solved gives green, InProgress orange and Wrong
 * red. Any other status value falls to gray, and so does input that is not a CrosswordStatus, such
 * as null.
 */
using System;
using System.Globalization;
using pridelix.Utils.Enums;
using Xamarin.Forms;

namespace pridelix.Converters
{
    public class CrosswordBadgeColorConverter : IValueConverter
    {
        // The colour of a crossword's status badge on the landing page.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is CrosswordStatus status ? status switch
            {
                CrosswordStatus.Solved => Color.Green,
                CrosswordStatus.InProgress => Color.Orange,
                CrosswordStatus.Wrong => Color.Red,
                _ => Color.Gray
            } : Color.Gray;

        /// <summary>
        /// One-way only: this method always throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
