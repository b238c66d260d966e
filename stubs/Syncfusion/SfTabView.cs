// Stand-in for Syncfusion SfTabView (Syncfusion.Xamarin.SfTabView package): the tab view's header colour; nothing is drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class SfTabView : View
    {
        public Color TabHeaderBackgroundColor { get; set; }
    }
}
