using pridelix.Helpers.Settings;
using Xamarin.Forms;

namespace pridelix.Converters
{
    /// <summary>
    /// Anything but a string, null included, yields null, which leaves the web view without a
    /// source. One-way only.
    /// </summary>
    public class HtmlWebViewSourceConverter : IValueConverter
    {
        // An HTML text (an elections widget) as a web view's page, its relative addresses under the site's address.
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is string html ? new HtmlWebViewSource { Html = html, BaseUrl = ConfigurationSettings.ApiBaseUrl } : null;

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new System.NotSupportedException();
    }
}
