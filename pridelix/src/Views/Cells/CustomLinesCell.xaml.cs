/*
 * StackLayout subclass whose content comes from compiled XAML, which its constructor loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomLinesCell : StackLayout
    {
        public CustomLinesCell()
        {
            InitializeComponent();
        }
    }
}
