/*
 * Process entry point: starts UIKit with AppDelegate as the delegate class.
 */
using Foundation;
using UIKit;

namespace pridelix.iOS
{
    public class Application
    {
        static void Main(string[] args)
        {
          
            UIApplication.Main(args, null, typeof(AppDelegate));
        }
    }
}
