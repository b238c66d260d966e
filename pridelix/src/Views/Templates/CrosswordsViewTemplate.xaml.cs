using pridelix.ViewModels.Common;
using Xamarin.Forms;

namespace pridelix.Views.Templates
{
    // The crosswords list (CrosswordsLandingPageViewModel), on the landing page and on the dashboard's Crosswords tab.
    public partial class CrosswordsViewTemplate : StackLayout
    {
        public CrosswordsViewTemplate()
        {
            InitializeComponent();
        }

        // Tapping a crossword opens it.
        void Crosswords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count > 0 && BindingContext is CrosswordsLandingPageViewModel viewModel)
            {
                viewModel.GoToCrossWordPageCommand.Execute(e.CurrentSelection[0]);
                // Clearing the selection lets the same crossword be tapped again. This fires the
                // event once more with an empty selection, and the count check skips it.
                CrosswordsList.SelectedItem = null;
            }
        }
    }
}
