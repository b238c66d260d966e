/*
 * Code-behind for RecommendedPage, a ContentPage built entirely from the compiled XAML that its
 * constructor loads.
 */
using pridelix.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedPage : ContentPage
    {
        public RecommendedPage()
        {
            InitializeComponent();
        }
    }
}
