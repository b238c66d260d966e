using Xamarin.Forms;

namespace pridelix.Controls
{
    // A scroll view whose content can be zoomed up to 2x (the iOS ZoomScrollViewRenderer).
    public class ZoomScrollView : ScrollView
    {
    }
}
