using Rg.Plugins.Popup.Pages;

namespace pridelix.Dialogs.CrosswordHintShow
{
    // Shows one crossword hint (CrosswordHintDialogViewModel) until it is closed.
    public partial class CrosswordHintDialog : PopupPage
    {
        /// <summary>
        /// A PopupPage rather than a ContentPage, unlike the other dialogs.
        /// </summary>
        public CrosswordHintDialog()
        {
            // Loads the XAML; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
