using pridelix.Models.Common;
using pridelix.Renderers;
using pridelix.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pridelix.Views.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrosswordsLandingPage : ContentPage
    {
        public CrosswordsLandingPage()
        {
            InitializeComponent();
        }

        // Tapping a crossword opens it.
        void Crosswords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count > 0 && BindingContext is CrosswordsLandingPageViewModel viewModel)
            {
                viewModel.GoToCrossWordPageCommand.Execute(e.CurrentSelection[0]);
                CrosswordsList.SelectedItem = null;
            }
        }
    }
}
