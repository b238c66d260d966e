using Xamarin.Forms;

namespace pridelix.Views.Common.UserSettings.ContactUsPages
{
    // Sends a message to the site (ContactPageViewModel).
    public partial class ContactPage : ContentPage
    {
        /// <summary>
        /// InitializeComponent builds the page from its XAML. Named elements exist only after it
        /// runs.
        /// </summary>
        public ContactPage()
        {
            InitializeComponent();
        }
    }
}
