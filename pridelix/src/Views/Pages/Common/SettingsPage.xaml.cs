/*
 * Code-behind for SettingsPage, a ContentPage whose content comes only from compiled XAML loaded
 * at construction.
 */
using pridelix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
