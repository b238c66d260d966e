using Xamarin.Forms;

namespace pridelix.Dialogs.QuickLinksPopup
{
    // The quick links dialog: a title and its list of races (QuickLinksViewModel).
    public partial class QuickLinksDialog : ContentPage
    {
        /// <summary>
        /// Named elements from the XAML exist only after InitializeComponent has run.
        /// </summary>
        public QuickLinksDialog()
        {
            InitializeComponent();
        }
    }
}
