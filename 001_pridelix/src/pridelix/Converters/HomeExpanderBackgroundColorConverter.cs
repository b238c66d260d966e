using Xamarin.Forms;

namespace pridelix.Converters
{
    public class HomeExpanderBackgroundColorConverter : IValueConverter
    {
    }
}
