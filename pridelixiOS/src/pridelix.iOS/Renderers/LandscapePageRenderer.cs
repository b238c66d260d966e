/*
 * Forces landscape-right orientation while a LandscapePage is shown and sets
 * AppDelegate.AllowRotation so iOS accepts it. When any page handled by this renderer disappears,
 * the flag is cleared and only portrait is allowed again.
 */
using pridelix.Views;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(LandscapePage), typeof(pridelix.iOS.Renderers.LandscapePageRenderer))]
namespace pridelix.iOS.Renderers
{
    public class LandscapePageRenderer : PageRenderer
    {
        public LandscapePageRenderer() : base()
        {

        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            if (this.Element is LandscapePage)
            {
                AppDelegate.AllowRotation = true;
                // Sets the device "orientation" key through key-value coding; AllowRotation must
                // be true first, or iOS would reject landscape.
                UIDevice.CurrentDevice.SetValueForKey(new Foundation.NSNumber((int)UIInterfaceOrientation.LandscapeRight), new Foundation.NSString("orientation"));
            }
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            AppDelegate.AllowRotation = false;
        }
    }
}
