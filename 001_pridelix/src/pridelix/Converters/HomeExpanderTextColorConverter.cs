using Xamarin.Forms;

namespace pridelix.Converters
{
    public class HomeExpanderTextColorConverter : IValueConverter
    {
    }
}
