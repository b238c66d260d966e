using pridelix.Resources;

namespace pridelix.Views.Dialogs
{
    // Tells the person that a purchase or a restore did not go through (MessagePopup with that text).
    public class FailedPopup : MessagePopup
    {
        public FailedPopup()
        {
            // The base constructor has already built the label, so the text can be set here.
            MessageText = Strings.PurchaseFailed;
        }
    }
}
