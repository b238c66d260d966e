/*
 * Code-behind that only builds the page from its XAML markup in the constructor.
 */
using Xamarin.Forms;

namespace pridelix.Dialogs.NoSubscriptionShow
{
    // Asks for a subscription (NoSubscriptionDialogViewModel).
    public partial class NoSubscriptionDialog : ContentPage
    {
        public NoSubscriptionDialog()
        {
            InitializeComponent();
        }
    }
}
