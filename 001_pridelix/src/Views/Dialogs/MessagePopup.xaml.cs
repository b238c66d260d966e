using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pridelix.Views.Dialogs
{
    // A message with an icon (e.g. "error").
    public partial class MessagePopup : PopupPage
    {
        public MessagePopup()
        {
            InitializeComponent();
        }

        public string ImageIcon { get; set; }

        public string MessageText
        {
            get => MessageLabel.Text;
            set => MessageLabel.Text = value;
        }

        async void OnCloseClicked(object sender, EventArgs e) => await PopupNavigation.Instance.PopAsync();
    }
}
