/*
 * Registers a plain ViewRenderer for SeparatorWithShadowView; it adds nothing beyond the base
 * renderer.
 */
using CoreGraphics;
using pridelix.Controls;
using pridelix.iOS.Renderers;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

[assembly: ExportRenderer(typeof(SeparatorWithShadowView), typeof(SeparatorWithShadowViewRenderer))]
namespace pridelix.iOS.Renderers
{
    public class SeparatorWithShadowViewRenderer : ViewRenderer
    {
        public SeparatorWithShadowViewRenderer()
        {
        }
    }
}
