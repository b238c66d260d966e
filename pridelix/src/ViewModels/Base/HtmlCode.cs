/*
 * An HTML template for string.Format: the title goes in an h4 and the body in a div, on a
 * device-width viewport with a 14px system font.
 */
namespace pridelix.ViewModels.Base
{
    public static class HtmlCode
    {
        // {0}: title, {1}: body. CSS braces are doubled for string.Format.
        public const string HtmlFormat =
            "<html><head><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"/>" +
            "<style>body {{ font-family: -apple-system, Helvetica; font-size: 14px; }}</style></head>" +
            "<body><h4>{0}</h4><div>{1}</div></body></html>";
    }
}
