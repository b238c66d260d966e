/*
 * Whenever the binding context changes, passes the page's tab view and flyout menu to the
 * dashboard view model. It also reports the page width on each size allocation, so the view model
 * can drive these controls and the layout.
 */
using pridelix.ViewModels.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Dashboard
{
    // The first page: the tabs (each bound to its tab view model) and the flyout menu.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        public DashboardPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is DashboardViewModel vm)
            {
                vm.MainTabview = MainTabview;
                vm.FlyoutMenu = FlyoutMenu;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Until the view model has been set as the binding context, the width is not recorded.
            if (BindingContext is DashboardViewModel vm)
                vm.PageWidth = width;
        }
    }
}
