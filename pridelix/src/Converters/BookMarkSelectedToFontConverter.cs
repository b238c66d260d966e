/*
 * Turns a bookmark's selected flag into a font family name for XAML bindings, so the same glyph
 * shows filled or outlined. Only one-way bindings work, because converting back throws.
 */
using pridelix.AppResources.FontIcons;
using Xamarin.Forms;
using static pridelix.AppResources.FontIcons.Icons;

namespace pridelix.Converters
{
    public class BookMarkSelectedToFontConverter : IValueConverter
    {
        /// <summary>
        /// Convert returns one of these two names; any input other than a boolean true, including
        /// null, gives RegularFont.
        /// </summary>
        public const string SolidFont = "FontAwesomeSolid";
        public const string RegularFont = "FontAwesomeRegular";

        // A selected bookmark shows filled (the solid font), else outlined (the regular font).
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is bool selected && selected ? SolidFont : RegularFont;

        /// <summary>
        /// Always throws NotSupportedException, so a TwoWay binding through this converter fails
        /// when writing back.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
