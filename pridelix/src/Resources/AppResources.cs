/*
 * Two user-facing texts, each a get-only static property returning a fixed literal.
 */
namespace pridelix.Resources
{
    // The app's user-facing texts.
    public static partial class AppResources
    {
        public static string OKButton => "OK";

        public static string ErrorDefaultLbl => "Something went wrong. Please try again.";
    }
}
