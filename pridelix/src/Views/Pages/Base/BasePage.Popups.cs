using pridelix.ViewModels.Base;
using Rg.Plugins.Popup.Services;

namespace pridelix.Views.Pages.Base
{
    public partial class BasePage
    {
        // Closes the page's options overlay and any popup shown over the page.
        protected void CloseAllPopup(bool animated)
        {
            if (BindingContext is BaseViewModel viewModel)
                viewModel.IsOptionsVisible = false;
            // PopAllAsync runs only while a popup is open. It is not awaited, so this method
            // returns before the popups finish closing.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAllAsync(animated);
        }
    }
}
