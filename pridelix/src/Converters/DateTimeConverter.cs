using Xamarin.Forms;

namespace pridelix.Converters
{
    public class DateTimeConverter : IValueConverter
    {
        /// <summary>
        /// Used when the binding passes no string parameter. The invariant culture keeps month
        /// names and AM/PM in English whatever the device language.
        /// </summary>
        public const string DefaultFormat = "MMM d, yyyy h:mm tt";

        // A date shown as text: in the format given as the parameter, else in DefaultFormat.
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is System.DateTime date && date != default
                ? date.ToString(parameter as string ?? DefaultFormat, System.Globalization.CultureInfo.InvariantCulture)
                : string.Empty;

        /// <summary>
        /// One-way only. A default DateTime, null or a non-date shows as an empty string.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
