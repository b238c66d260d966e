using pridelix.AppResources.FontIcons;
using Xamarin.Forms;
using static pridelix.AppResources.FontIcons.Icons;

namespace pridelix.Converters
{
    public class BookMarkSelectedToFontConverter : IValueConverter
    {
    }
}
