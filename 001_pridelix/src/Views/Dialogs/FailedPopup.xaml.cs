using System;
using pridelix.Resources;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace pridelix.Views.Dialogs
{
    // Tells the person that a purchase or a restore did not go through.
    public partial class FailedPopup : PopupPage
    {
        public FailedPopup()
        {
            InitializeComponent();
            MessageText = Strings.PurchaseFailed;
        }

        public string MessageText
        {
            get => MessageLabel.Text;
            set => MessageLabel.Text = value;
        }

        async void OnCloseClicked(object sender, EventArgs e) => await PopupNavigation.Instance.PopAsync();
    }
}
