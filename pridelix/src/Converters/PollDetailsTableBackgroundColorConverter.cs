using Xamarin.Forms;

namespace pridelix.Converters
{
    /// <summary>
    /// A null or non-bool value counts as not in the average, so the row stays transparent. One-way
    /// only.
    /// </summary>
    public class PollDetailsTableBackgroundColorConverter : IValueConverter
    {
        // A poll counted in the site's average (PollDetailsModel.IsDataInRcpavg) is shaded; the others are not.
        static readonly Color InAverageColor = Color.FromHex("#EEF3FA");

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            value is bool inAverage && inAverage ? InAverageColor : Color.Transparent;

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            throw new System.NotSupportedException();
    }
}
