using Xamarin.Forms;

namespace pridelix.Dialogs.Welcome
{
    // Shown on the first start (WelcomeViewModel).
    public partial class WelcomeDialog : ContentPage
    {
        /// <summary>
        /// Loads the XAML markup; named elements are null before this call.
        /// </summary>
        public WelcomeDialog()
        {
            InitializeComponent();
        }
    }
}
