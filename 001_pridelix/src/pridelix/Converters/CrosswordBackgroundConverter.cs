using Xamarin.Forms;

namespace pridelix.Converters
{
    public class CrosswordBackgroundConverter : IValueConverter
    {
    }
}
