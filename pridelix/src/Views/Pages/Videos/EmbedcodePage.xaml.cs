/*
 * Code-behind for a page whose only logic is a button handler that closes open popups through the
 * base page's CloseAllPopup, passing true.
 */
using System;
using FFImageLoading.Forms;
using pridelix.Interfaces.Services;
using pridelix.ViewModels.Videos;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace pridelix.Views.Pages.Videos
{
    public partial class EmbedcodePage : Base.BasePage
    {
        public EmbedcodePage()
        {
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e) => CloseAllPopup(true);
    }
}
