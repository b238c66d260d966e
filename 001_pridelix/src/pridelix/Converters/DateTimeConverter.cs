using Xamarin.Forms;

namespace pridelix.Converters
{
    public class DateTimeConverter : IValueConverter
    {
    }
}
