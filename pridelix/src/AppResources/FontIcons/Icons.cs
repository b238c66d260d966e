/*
 * Groups one public static string per icon name so that views and code can refer to icons by name.
 * None of the fields has an initialiser, so each one reads null until some code assigns it.
 */
using Xamarin.Forms;

namespace pridelix.AppResources.FontIcons
{
    public class Icons
    {
        public static string Back;

        public static string Next;

        public static string Share;

        public static string Bookmark;

        public static string Play;

        public static string Home;

        public static string Clock;

        public static string Fire;

        public static string Chart;

        public static string Safari;

        public static string Options;

        public static string Copy;

        public static string Browser;

        public static string CircleUser;

        public static string Close;

        public static string Grid;

        public static string List;

        public static string CircleCheck;

        public static string Bars;
    }
}
