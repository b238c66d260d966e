/*
 * Code-behind for CrosswordsLandingPage, a ContentPage whose constructor loads its compiled XAML
 * and adds no other behavior.
 */
using pridelix.Models.Common;
using pridelix.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrosswordsLandingPage : ContentPage
    {
        public CrosswordsLandingPage()
        {
            InitializeComponent();
        }
    }
}
