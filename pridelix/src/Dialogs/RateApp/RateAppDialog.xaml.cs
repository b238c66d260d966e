using Xamarin.Forms;

namespace pridelix.Dialogs.RateApp
{
    // Asks the person to rate the app or to contact the site (RateAppDialogViewModel).
    public partial class RateAppDialog : ContentPage
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout; it must stay the first call.
        /// </summary>
        public RateAppDialog()
        {
            InitializeComponent();
        }
    }
}
