// Stand-in for FFImageLoading (Xamarin.FFImageLoading.Forms package): the renderer's Init, which only records that it ran.
namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static bool IsInitialized { get; private set; }

        public static void Init() => IsInitialized = true;
    }
}
