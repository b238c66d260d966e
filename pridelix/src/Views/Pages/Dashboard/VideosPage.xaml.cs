/*
 * Code-behind for VideosPage, which derives from BasePage instead of ContentPage and loads its own
 * compiled XAML.
 */
using pridelix.Renderers;
using pridelix.Views.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideosPage : BasePage
    {
        public VideosPage()
        {
            InitializeComponent();
        }
    }
}
