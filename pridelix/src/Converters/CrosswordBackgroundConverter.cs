/*
 * Maps a crossword cell's FontCorrectType to a background colour for binding. Correct gives a
 * green tint and Incorrect a red tint; any other enum value, null or a different type gives white.
 */
using System;
using System.Globalization;
using pridelix.Utils.Enums;
using Xamarin.Forms;

namespace pridelix.Converters
{
    public class CrosswordBackgroundConverter : IValueConverter
    {
        // A letter cell's colour: right, wrong or not filled.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is FontCorrectType type && type == FontCorrectType.Correct ? Color.FromHex("#e1f7e7")
            : value is FontCorrectType wrong && wrong == FontCorrectType.Incorrect ? Color.FromHex("#f7e1e1")
            : Color.White;

        /// <summary>
        /// Converting back is not supported and always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
