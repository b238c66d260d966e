using Xamarin.Forms;

namespace pridelix.Views
{
    // A page shown in landscape: the iOS head's LandscapePageRenderer allows rotation while one is shown.
    public class LandscapePage : ContentPage
    {
    }
}
