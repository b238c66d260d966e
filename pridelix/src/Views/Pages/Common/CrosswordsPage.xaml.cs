/*
 * Code-behind for a crossword page that waits for its binding context to become a
 * CrosswordsPageViewModel. When it does, the page passes that view model two callbacks
 * (GridViewLoadedAction and ScrollupView) and its two named XAML views.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pridelix.ViewModels.Common;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class CrosswordsPage : ContentPage
    {
        /// <summary>
        /// Holds the binding context when it is a CrosswordsPageViewModel and null otherwise; only
        /// OnBindingContextChanged assigns it.
        /// </summary>
        CrosswordsPageViewModel viewModel;

        public CrosswordsPage()
        {
            InitializeComponent ();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The as cast gives null for a null or differently typed context, which skips the
            // wiring below.
            this.viewModel = this.BindingContext as CrosswordsPageViewModel;
            if (this.viewModel is not null)
            {
                this.viewModel.GridViewLoadedAction = GridViewLoadedAction;
                this.viewModel.ScrollupAction = ScrollupView;
                this.viewModel.CrosswordView = CrosswordGridView;
                this.viewModel.CrosswordListView = CrosswordListView;
            }
        }
        
        void ZoomIn_Clicked(object sender, EventArgs e)
        {
        }

        void ZoomOut_Clicked(object sender, EventArgs e)
        {
        }

        protected void GridViewLoadedAction(float zoom)
        {
        }

        void ScrollupView(bool scrollUp)
        {
        }
    }
}
