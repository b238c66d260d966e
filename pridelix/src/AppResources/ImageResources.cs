/*
 * Gives the crossword screens fixed image file names. Each expression-bodied property returns the
 * same literal on every read, so callers never hold a mutable value.
 */
namespace pridelix.AppResources
{
    public static class ImageResources
    {
        public static string CrossWordGrid => "CrossWordGrid.png";
        public static string CrossWordList => "CrossWordList.png";
        public static string CrossWordImageOne => "CrossWordImageOne.png";
        public static string CrossWordImageTwo => "CrossWordImageTwo.png";
        public static string CrossWordImageThree => "CrossWordImageThree.png";
        public static string CrossWordImageFour => "CrossWordImageFour.png";
    }
}
