/*
 * For DALDEFENWebView, the renderer attaches a new NavigationDelegat for each element and disposes
 * the old one first. When a navigation starts, the delegate records the web view, turns off link
 * previews, clears the background and uses Prism to leave the page. When a navigation finishes, it
 * measures the document height with JavaScript, passes it to UpdateHeight, and turns off loading
 * unless the view is used for a challenge.
 */
using CoreGraphics;
using Foundation;
using Prism.Ioc;
using Prism.Navigation;
using pridelix.Enums.WebViewEnums;
using pridelix.Renderers;
using System;
using System.Threading.Tasks;
using WebKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(DALDEFENWebView), typeof(pridelix.iOS.Renderers.DALDEFENWebViewRenderer))]
namespace pridelix.iOS.Renderers
{
    public class DALDEFENWebViewRenderer : WkWebViewRenderer
    {
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            // Runs before the replacement, so a delegate from an earlier element does not stay
            // alive next to the new one.
            if (this.NavigationDelegate != null && this.NavigationDelegate is NavigationDelegat)
            {
                this.NavigationDelegate.Dispose();
            }

            if (e.NewElement != null)
            {
                var daldefenWebView = e.NewElement as DALDEFENWebView;

                if (daldefenWebView != null)
                {
                    this.NavigationDelegate = new NavigationDelegat(daldefenWebView);
                }
            }
        }

        /// <summary>
        /// Fetches every website data record first, then removes each record with its own call and
        /// logs each removal.
        /// </summary>
        private void DeleteCache()
        {
            WKWebsiteDataStore.DefaultDataStore.FetchDataRecordsOfTypes(WKWebsiteDataStore.AllWebsiteDataTypes, (records) =>
            {
                foreach (WKWebsiteDataRecord record in records)
                {
                    WKWebsiteDataStore.DefaultDataStore.RemoveDataOfTypes(WKWebsiteDataStore.AllWebsiteDataTypes, new[] { record }, () =>
                    {
                        Console.WriteLine($"Cache for {record.DisplayName} deleted");
                    });
                }
            });
        }
    }

    public class NavigationDelegat : WKNavigationDelegate
    {
        private bool IsDisposed;
        private DALDEFENWebView _daldeFenWebView;
        private WKWebView _wKWebView;

        public NavigationDelegat(DALDEFENWebView daldeFenWebView)
        {
            _daldeFenWebView = daldeFenWebView;
        }

        /// <summary>
        /// The action runs on the thread pool. With seconds 5 and continueDoing false, it waits 5 s
        /// and runs once. With true, it repeats every 5 s until the action throws, because
        /// continueDoing is captured only once.
        /// </summary>
        public void RepeatTask(Action action, int seconds, bool continueDoing)
        {
            if (seconds <= 0)
            {
                Console.WriteLine("Repeat Task called with nonpositive wait time");
                return;
            }

            Task.Run(async () =>
            {
                try
                {
                    do
                    {
                        await Task.Delay(TimeSpan.FromSeconds(seconds));
                        action();
                    } while (continueDoing == true);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });

        }

        private void ResizeWebview()
        {
            _wKWebView.EvaluateJavaScript($"document.body.scrollHeight", delegate (NSObject height, NSError err)
            {
                if (err != null)
                {
                    Console.WriteLine(err.LocalizedDescription);
                    return;
                }
                // The script result is cast to NSNumber before it becomes a double, so a result
                // that is not a number will not convert here.
                var scrollHeight = (double)(NSNumber)height;
                _daldeFenWebView.UpdateHeight(scrollHeight);
            });
        }

        public override async void DidStartProvisionalNavigation(WKWebView webView, WKNavigation navigation)
        {
            // Stored here because ResizeWebview, called from DidFinishNavigation, uses this
            // reference.
            _wKWebView = webView;

            _wKWebView.AllowsLinkPreview = false;
            _wKWebView.BackgroundColor = UIKit.UIColor.Clear;
            var navigationService = ((Prism.PrismApplicationBase)Prism.PrismApplicationBase.Current).Container.Resolve<INavigationService>();
            // If the first back navigation succeeds, the app goes back a second page; if it fails,
            // it navigates to LandscapeBg_Page.
            if ((await navigationService.GoBackAsync()).Success)                
                await navigationService.GoBackAsync();
            else
                await navigationService.NavigateAsync("LandscapeBg_Page");
        }

        public override void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
        {
            ResizeWebview();
            if (_daldeFenWebView.UsedFor != WebViewUsedFor.Challenge)
                _daldeFenWebView.IsLoadingEnabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Only sets the flag; base disposal has already run above.
            if (!IsDisposed)
                IsDisposed = true;
        }
    }
}
