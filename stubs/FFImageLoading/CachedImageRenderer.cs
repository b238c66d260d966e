// Stand-in for FFImageLoading (Xamarin.FFImageLoading.Forms package): the renderer's Init; nothing is drawn, so it has nothing to set up.
namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static void Init()
        {
        }
    }
}
