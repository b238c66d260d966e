using Xamarin.Forms;

namespace pridelix.Views.Navigation
{
    // The app's navigation page (the root of the dashboard and the pages pushed from it).
    public class NavigationPage : Xamarin.Forms.NavigationPage
    {
    }
}
