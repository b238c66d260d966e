using Xamarin.Forms;

namespace pridelix.Converters
{
    /// <summary>
    /// Shares the dark hex with the background converter so text stays readable. Null or non-bool
    /// gives dark text.
    /// </summary>
    public class HomeExpanderTextColorConverter : IValueConverter
    {
        // Text on an expanded (dark) header is white, on a collapsed one dark.
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is bool expanded && expanded ? Color.White : Color.FromHex("#1F3A5F");

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
