/*
 * View model with only a parameterless constructor and no state.
 */
using pridelix.ViewModels.Common;
namespace pridelix.ViewModels.Common
{
    public class QuickLinkPageViewModel
    {
        public QuickLinkPageViewModel()
        {
        }
    }
}
