/*
 * Code-behind for a XAML resource dictionary, whose constructor loads the resources declared in
 * its XAML.
 */
using Xamarin.Forms;

namespace pridelix.AppResources.AppStyles
{
    public partial class LightThemeResourceDictionary : ResourceDictionary
    {
        public LightThemeResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
