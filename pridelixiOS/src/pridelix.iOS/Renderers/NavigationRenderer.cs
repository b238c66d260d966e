using CoreGraphics;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(pridelix.Views.Navigation.NavigationPage), typeof(pridelix.iOS.Renderers.DALDEFENNavigationRenderer))]
namespace pridelix.iOS.Renderers
{
    /// <summary>
    /// Styles the navigation bar of the app's NavigationPage each time it appears. Both branches
    /// turn off large titles, remove the shadow line and background image, and leave the bar
    /// translucent. A LocationPage on top gets a white bar tint. Any other page gets a fixed hex
    /// tint with white SFProText-Medium 16-point titles.
    /// </summary>
    public class DALDEFENNavigationRenderer : NavigationRenderer, IUIGestureRecognizerDelegate
    {
        public DALDEFENNavigationRenderer()
        {
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // Only the page on top when the bar appears decides the style.
            if ((Element as Xamarin.Forms.NavigationPage)?.CurrentPage is Views.LocationPage)
            {
                base.NavigationBar.PrefersLargeTitles = false;
                base.NavigationBar.ShadowImage = new UIImage();
                base.NavigationBar.SetBackgroundImage(new UIImage(), UIBarMetrics.Default);
                base.NavigationBar.BarTintColor = UIColor.White;
                base.NavigationBar.Translucent = true;
            }
            else
            {
                base.NavigationBar.PrefersLargeTitles = false;
                base.NavigationBar.ShadowImage = new UIImage();
                base.NavigationBar.SetBackgroundImage(new UIImage(), UIBarMetrics.Default);

                // The hex string is converted through Forms Color into a UIColor.
                base.NavigationBar.BarTintColor = Color.FromHex("#2B333C").ToUIColor();

                base.NavigationBar.SetTitleTextAttributes(new UITextAttributes()
                {
                    Font = UIFont.FromName("SFProText-Medium", 16f),
                    TextColor = UIColor.White
                });

                base.NavigationBar.Translucent = true;
               
            }

        }     
    }
}
