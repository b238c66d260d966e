using pridelix.ViewModels.Webview;

namespace pridelix.Views.Pages.Webview
{
    public partial class WebviewPage
    {
        // The page's view model: the options read the shown URL and title from it.
        public WebviewViewModel WebviewViewModel => BindingContext as WebviewViewModel;
    }
}
