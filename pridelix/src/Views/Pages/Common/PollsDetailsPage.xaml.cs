/*
 * Code-behind for a LandscapePage subclass that loads its compiled XAML. Each time the page
 * appears, it runs SetColumnsWidth after the inherited appearing logic.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pridelix.ViewModels.Common;
using pridelix.Models.Polls;
using pridelix.Renderers;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollsDetailsPage : LandscapePage
    {
        public PollsDetailsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // The base call runs first, so SetColumnsWidth follows the inherited appearing steps
            // on every appearance.
            base.OnAppearing();
            SetColumnsWidth();
        }

        void SetColumnsWidth()
        {
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        private void ScrollView_OnScrolled(object sender, ScrolledEventArgs e)
        {
        }
    }
}
