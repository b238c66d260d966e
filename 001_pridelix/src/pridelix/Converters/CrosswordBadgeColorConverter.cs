using Xamarin.Forms;

namespace pridelix.Converters
{
    public class CrosswordBadgeColorConverter : IValueConverter
    {
    }
}
