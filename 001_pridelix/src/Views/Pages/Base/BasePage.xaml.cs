using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pridelix.Models.General;
using pridelix.Resources.TXT;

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
