using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pridelix.Views.Dialogs
{
    // A message with an icon and a close button.
    public partial class MessagePopup : PopupPage
    {
        public MessagePopup()
        {
            InitializeComponent();
        }

        // The icon's image name (e.g. "error").
        public string ImageIcon
        {
            // This property is write-only. The string reaches the image through ImageSource's
            // implicit conversion from a file name.
            set => IconImage.Source = value;
        }

        public string MessageText
        {
            get => MessageLabel.Text;
            set => MessageLabel.Text = value;
        }

        /// <summary>
        /// Pops the topmost popup on the popup stack.
        /// </summary>
        async void OnCloseClicked(object sender, EventArgs e) => await PopupNavigation.Instance.PopAsync();
    }
}
