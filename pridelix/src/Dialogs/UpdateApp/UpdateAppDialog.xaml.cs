using Xamarin.Forms;

namespace pridelix.Dialogs.UpdateApp
{
    // Offers the app's update in the store (UpdateAppViewModel).
    public partial class UpdateAppDialog : ContentPage
    {
        /// <summary>
        /// Until InitializeComponent runs, the page has no content from its XAML.
        /// </summary>
        public UpdateAppDialog()
        {
            InitializeComponent();
        }
    }
}
