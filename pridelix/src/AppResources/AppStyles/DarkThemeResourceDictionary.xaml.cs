/*
 * Code-behind for a XAML resource dictionary; the constructor loads its XAML-defined resources.
 */
using Xamarin.Forms;

namespace pridelix.AppResources.AppStyles
{
    public partial class DarkThemeResourceDictionary : ResourceDictionary
    {
        public DarkThemeResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
