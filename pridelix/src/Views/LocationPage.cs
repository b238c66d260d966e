using Xamarin.Forms;

namespace pridelix.Views
{
    // A page shown under a transparent navigation bar (DALDEFENNavigationRenderer).
    public class LocationPage : ContentPage
    {
    }
}
