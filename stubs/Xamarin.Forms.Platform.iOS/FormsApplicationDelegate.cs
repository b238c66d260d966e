// Stand-in for Xamarin.Forms.Platform.iOS (Xamarin.Forms package): Forms.Init, FormsApplicationDelegate (writes a line for each page shown), ColorExtensions.
using System;
using UIKit;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            // Only sets the flag; the real Init also registers the platform services and
            // renderers.
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.iOS
{
    public class FormsApplicationDelegate : UIApplicationDelegate
    {
        Application application;

        // Keeps the application and writes one line per shown page (the MainPage at once if already set; not twice).
        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            var shownAtLoad = application.MainPage;
            application.PageAppearing += (sender, page) =>
            {
                if (page == shownAtLoad)
                    shownAtLoad = null;
                else
                    WriteShown(page);
            };
            application.PageDisappearing += (sender, page) =>
            {
                if (page == shownAtLoad)
                    shownAtLoad = null;
            };
            if (shownAtLoad != null)
                WriteShown(shownAtLoad is NavigationPage navigation && navigation.CurrentPage != null ? navigation.CurrentPage : shownAtLoad);
        }

        static void WriteShown(Page page)
        {
            Console.WriteLine($"shown: {page.GetType().Name} ({page.BindingContext?.GetType().Name ?? "no BindingContext"})");
        }
    }

    public static class ColorExtensions
    {
        public static UIColor ToUIColor(this Color color)
        {
            return UIColor.FromRGBA(color.R, color.G, color.B, color.A);
        }
    }
}
