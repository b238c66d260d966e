/*
 * Content view with no logic of its own beyond loading its XAML layout.
 */
using Xamarin.Forms;

namespace pridelix.Views.Templates
{
    public partial class WebviewOptionsView : ContentView
    {
        public WebviewOptionsView()
        {
            InitializeComponent();
        }
    }
}
