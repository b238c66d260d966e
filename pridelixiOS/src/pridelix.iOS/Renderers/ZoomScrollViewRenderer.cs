/*
 * Allows pinch zoom from 1x to 2x on a ZoomScrollView and zooms the renderer view itself. When
 * zooming goes below 1x, DidZoom animates both transforms back to identity. Every layout pass
 * stretches each subview to the content size, and ScrollRectToVisible is overridden to do nothing,
 * so the view never scrolls itself to reveal a rect.
 */
using CoreGraphics;
using pridelix.Controls;
using pridelix.iOS.Renderers;
using System;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(ZoomScrollView), typeof(ZoomScrollViewRenderer))]
namespace pridelix.iOS.Renderers
{
    public class ZoomScrollViewRenderer : ScrollViewRenderer
    {
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            if (Element != null)
            {
                // setup view controller and other UI stuff
                MaximumZoomScale = 2.0f;
                MinimumZoomScale = 1.0f;

                // The lambda ignores its argument and returns this renderer, so the whole scroll
                // view scales.
                ViewForZoomingInScrollView = new UIScrollViewGetZoomView
                (only_view_here => this);

                DidZoom += ZoomScrollViewRenderer_DidZoom;


            }
        }

        private void ZoomScrollViewRenderer_DidZoom(object sender, EventArgs e)
        {

            UIView view = Subviews[0];
            if (ZoomScale < 1.0f)
            {

                UIView.Animate(
                  0.2,
                  () =>
                  {
                      view.Layer.AffineTransform = CGAffineTransform.MakeScale(1.0f, 1.0f);
                      // Resets both the first subview's layer and the renderer's own layer, over
                      // 0.2 s.
                      Layer.AffineTransform = CGAffineTransform.MakeScale(1.0f, 1.0f);
                  });
            }
        }

        // for subviews to get updated on zoom
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            var count = Subviews.Length;

            for (int i = 0; i < count; i++)
            {
                UIView cell = Subviews[i];

                // Runs after base layout, so ContentSize includes the current zoom.
                cell.Frame = new CGRect(0, 0, ContentSize.Width, ContentSize.Height);
            }
        }

        public override void ScrollRectToVisible(CGRect rect, bool animated)
        {
        }

        public void IsKeyboarOpenAction(bool isKeyboarOpen)
        {
        }
    }
}
