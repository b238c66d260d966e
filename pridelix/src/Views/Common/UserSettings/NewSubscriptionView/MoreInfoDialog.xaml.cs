/*
 * Builds the subscription details dialog from its XAML; it holds no logic of its own.
 */
using Xamarin.Forms;

namespace pridelix.Views.Common.UserSettings.NewSubscriptionView
{
    // What the subscription gives (MoreInfoDialogViewModel).
    public partial class MoreInfoDialog : ContentPage
    {
        public MoreInfoDialog()
        {
            InitializeComponent();
        }
    }
}
