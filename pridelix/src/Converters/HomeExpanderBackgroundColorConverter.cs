/*
 * Colours an expander header by its expanded flag. It uses the same dark blue as
 * HomeExpanderTextColorConverter with the roles swapped, so the header text stays readable in both
 * states.
 */
using Xamarin.Forms;

namespace pridelix.Converters
{
    public class HomeExpanderBackgroundColorConverter : IValueConverter
    {
        // An expanded header stands out dark, a collapsed one stays light.
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is bool expanded && expanded ? Color.FromHex("#1F3A5F") : Color.White;

        /// <summary>
        /// Always throws, so bind one way only.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
