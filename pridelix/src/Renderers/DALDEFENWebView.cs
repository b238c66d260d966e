using pridelix.Enums.WebViewEnums;
using Xamarin.Forms;

namespace pridelix.Renderers
{
    // A web view that grows to its content's height (the iOS DALDEFENWebViewRenderer measures it after each load).
    public class DALDEFENWebView : WebView
    {
        public WebViewUsedFor UsedFor { get; set; }

        // True while the page loads; the renderer turns it off when the load finishes.
        public bool IsLoadingEnabled { get; set; } = true;

        /// <summary>
        /// Setting HeightRequest makes the layout size the view to the measured content height.
        /// </summary>
        public void UpdateHeight(double height)
        {
            HeightRequest = height;
        }
    }
}
