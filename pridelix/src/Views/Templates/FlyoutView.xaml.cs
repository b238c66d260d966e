/*
 * Flyout layout whose tap handler, when bound to a DashboardViewModel, sends a
 * StatusBarColorChanged message and then navigates to the search route.
 */
using System;
using pridelix.Services;
using System.ComponentModel.Design.Serialization;
using Xamarin.Forms;
using pridelix.ViewModels.Dashboard;

namespace pridelix.Views.Templates
{
    public partial class FlyoutView : Grid
    {
        public FlyoutView()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Taps do nothing unless the BindingContext is a DashboardViewModel.
            if (BindingContext is DashboardViewModel vm)
            {
                MessagingCenter.Send<object>(this, "StatusBarColorChanged");
                vm.GoToPage("//search");
            }
        }
    }
}
