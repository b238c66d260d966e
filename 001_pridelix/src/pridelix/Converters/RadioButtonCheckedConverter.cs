using Xamarin.Forms;

namespace pridelix.Converters
{
    public class RadioButtonCheckedConverter : IValueConverter
    {
    }
}
