using Xamarin.Forms;

namespace pridelix.Dialogs.Login
{
    // Logs in to the web account (LoginDialogViewModel).
    public partial class LoginDialog : ContentPage
    {
        /// <summary>
        /// InitializeComponent must run first, or the named XAML elements stay null.
        /// </summary>
        public LoginDialog()
        {
            InitializeComponent();
        }
    }
}
