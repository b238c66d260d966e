/*
 * Code-behind for a web article page with three actions: open the article URL in the device
 * browser, share it, or copy it to the clipboard. Each handler reads the URL and title from static
 * members of WebviewViewModel, not from the BindingContext. Each handler swallows any exception
 * and closes popups in its finally block, so the popup closes whether or not the action succeeded.
 */
using System;
using pridelix.ViewModels.Webview;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Webview
{
    public partial class WebviewPage : Base.BasePage
    {
        public WebviewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the navigation bar each time the page appears, not just once at construction.
        /// </summary>
        protected override void OnAppearing() => NavigationPage.SetHasNavigationBar(this, false);

        private void Button_Clicked(object sender, EventArgs e) => CloseAllPopup(true);

        private async void OpenBrowser_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                await Launcher.OpenAsync(WebviewViewModel.UrlEndpoint);
            }
            catch (Exception)
            {
                // An unexpected error occurred. No browser may be installed on the device.
            }
            finally
            {
                CloseAllPopup(true);
            }
        }

        private async void Share_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // ArticleTitle supplies both the share sheet title and the shared text, and
                // UrlEndpoint supplies the link.
                await Share.RequestAsync(new ShareTextRequest
                {
                    // For iOS
                    Title = WebviewViewModel.ArticleTitle,
                    Text = WebviewViewModel.ArticleTitle,
                    Uri = WebviewViewModel.UrlEndpoint,
                });
            }
            catch (Exception)
            {
                // An unexpected error occurred. 
                // Happens when sharing issue occurred
            }
            finally
            {
                CloseAllPopup(true);
            }
        }

        private async void Copy_TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                await Clipboard.SetTextAsync(WebviewViewModel.UrlEndpoint);
            }
            catch(Exception)
            {
            }
            finally
            {
                CloseAllPopup(true);
            }
        }
    }
}
