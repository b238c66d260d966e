using Xamarin.Forms;

namespace pridelix.Converters
{
    public class PollDetailsTableBackgroundColorConverter : IValueConverter
    {
    }
}
