using Xamarin.Forms;

namespace pridelix.Controls
{
    // A thin separator line drawn with a shadow below it (the iOS SeparatorWithShadowViewRenderer).
    public class SeparatorWithShadowView : BoxView
    {
    }
}
