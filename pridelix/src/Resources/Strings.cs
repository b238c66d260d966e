/*
 * Fixed English texts of the subscription screens, kept as compile-time constants that callers
 * read by name.
 */
namespace pridelix.Resources
{
    // The subscription screens' texts (BaseSubscriptionViewModel).
    public static class Strings
    {
        public const string NoConnectionMessage = "No internet connection. Please check your connection and try again.";
        public const string ConnectionTitle = "No connection";
        public const string CloseButtonText = "Close";
        public const string Alert_LogoutMessage = "Do you want to log out?";
        public const string Alert_Logout = "Log out";
        /// <summary>
        /// AlertOK repeats the text of AppResources.OKButton, but as a constant.
        /// </summary>
        public const string AlertOK = "OK";
        /// <summary>
        /// ErrorTitle and UnknownIdentityError hold the same text, so changing one leaves the other
        /// as it is.
        /// </summary>
        public const string ErrorTitle = "Not logged in";
        public const string UnknownIdentityError = "Not logged in";
        public const string PleaseWaitPurchaseLoading = "The App Store will now ask you to confirm the purchase.";
        public const string AppTitle = "pridelix";
        public const string ButtonLoad = "Continue";
        public const string PurchaseAlreadyProcessed = "This purchase has already been processed.";
        public const string PurchaseFailed = "The purchase could not be completed.";
        public const string Subscribed_Date = "Your subscription is active.";
    }
}
