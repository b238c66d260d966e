using Xamarin.Forms;

namespace pridelix.Controls
{
    // An entry drawn without a border (the iOS BorderlessEntryRenderer).
    public class BorderlessEntry : Entry
    {
    }
}
