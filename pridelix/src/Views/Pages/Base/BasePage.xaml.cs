/*
 * Shared ContentPage base whose constructor loads its compiled XAML before any derived page's
 * constructor body runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Base
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        public BasePage ()
	    {
            InitializeComponent();
        }
    }
}
