using Xamarin.Forms;

namespace pridelix.Dialogs.Subscription
{
    // The subscription offer as a dialog (SubscriptionViewModel).
    public partial class SubscriptionDialog : ContentPage
    {
        /// <summary>
        /// The XAML controls are created here, before any binding can reach them.
        /// </summary>
        public SubscriptionDialog()
        {
            InitializeComponent();
        }
    }
}
