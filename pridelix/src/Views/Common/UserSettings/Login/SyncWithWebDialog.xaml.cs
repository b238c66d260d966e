using Xamarin.Forms;

namespace pridelix.Views.Common.UserSettings.Login
{
    // Links an App Store subscription to the web account (SyncWithWebDialogViewModel).
    public partial class SyncWithWebDialog : ContentPage
    {
        /// <summary>
        /// InitializeComponent builds the dialog from its XAML. Named elements exist only after it
        /// runs.
        /// </summary>
        public SyncWithWebDialog()
        {
            InitializeComponent();
        }
    }
}
