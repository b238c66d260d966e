/*
 * Renders every Xamarin.Forms Frame with a fixed drop shadow: continuous corner curve, 4-point
 * downward offset, black at 25% opacity, radius 4. SetupLayer is left empty so the base layer
 * setup cannot replace these values.
 */
using CoreGraphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(Frame), typeof(pridelix.iOS.Renderers.DALDEFENFrameRenderer))]
namespace pridelix.iOS.Renderers
{
    public class DALDEFENFrameRenderer : FrameRenderer
    {
        public DALDEFENFrameRenderer()
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
            base.OnElementChanged(e);        

            SetShadowProperties();
        }

        private void SetShadowProperties()
        {
            Layer.CornerCurve = CoreAnimation.CALayer.CurveContinuous;
            Layer.ShadowOffset = new CGSize(0, 4);
            Layer.ShadowColor = UIKit.UIColor.Black.CGColor;
            Layer.ShadowOpacity = 0.25f;
            Layer.ShadowRadius = 4;
            // Without this, the layer would clip its own shadow.
            Layer.MasksToBounds = false;
        }

        public override void SetupLayer()
        {
           //Prevents sets the properties to the default ones.
        }
    }
}
