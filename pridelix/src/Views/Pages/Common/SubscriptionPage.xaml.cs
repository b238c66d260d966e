/*
 * Code-behind for SubscriptionPage, a ContentPage whose constructor loads the compiled XAML and
 * adds no further behavior of its own.
 */
using pridelix.Models.Common;
using pridelix.Services;
using pridelix.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPage : ContentPage
    {
        public SubscriptionPage()
        {
            InitializeComponent();
        }
    }
}
