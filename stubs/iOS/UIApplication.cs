// Stand-in for Xamarin.iOS (UIKit framework): UIApplication.Main, the application delegate, local and remote notification requests (recorded).
using System;
using System.Collections.Generic;
using System.Threading;
using Foundation;

namespace UIKit
{
    public enum UIApplicationState { Active = 0, Inactive = 1, Background = 2 }

    public class UILocalNotification : NSObject
    {
        public string AlertTitle { get; set; }
        public string AlertBody { get; set; }
        public NSTimeZone TimeZone { get; set; }
        public long ApplicationIconBadgeNumber { get; set; }
    }

    public class UIApplication : NSObject
    {
        static UIApplication shared;

        // Main sets it; without Main (tests) the first read creates one.
        public static UIApplication SharedApplication => shared ??= new UIApplication();

        public UIApplicationDelegate Delegate { get; set; }

        // Settable so a test can put the app in the background or inactive state.
        public UIApplicationState ApplicationState { get; set; } = UIApplicationState.Active;

        public bool IsRegisteredForRemoteNotifications { get; private set; }

        // Stand-in only: every local notification presented, in order.
        public List<UILocalNotification> PresentedLocalNotifications { get; } = new List<UILocalNotification>();

        public void RegisterForRemoteNotifications()
        {
            IsRegisteredForRemoteNotifications = true;
        }

        public void PresentLocalNotificationNow(UILocalNotification notification)
        {
            PresentedLocalNotifications.Add(notification);
        }

        // Creates the application and its delegate, calls FinishedLaunching, then keeps the process
        // running until Ctrl+C or the process is asked to stop.
        public static void Main(string[] args, Type principalClass, Type delegateClass)
        {
            using var stop = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();

            var app = principalClass == null ? new UIApplication() : (UIApplication)Activator.CreateInstance(principalClass);
            shared = app;
            var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(delegateClass);
            app.Delegate = appDelegate;
            appDelegate.FinishedLaunching(app, new NSDictionary());
            stop.Wait();
        }
    }

    public class UIApplicationDelegate : NSObject
    {
        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            return true;
        }

        public virtual void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
        }

        public virtual void ReceivedRemoteNotification(UIApplication application, NSDictionary userInfo)
        {
        }

        public virtual void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
        {
        }

        public virtual UIInterfaceOrientationMask GetSupportedInterfaceOrientations(UIApplication application, UIWindow forWindow)
        {
            return UIInterfaceOrientationMask.AllButUpsideDown;
        }
    }

    [Flags]
    public enum UIInterfaceOrientationMask : ulong
    {
        Portrait = 2,
        LandscapeLeft = 16,
        LandscapeRight = 8,
        Landscape = LandscapeLeft | LandscapeRight,
        AllButUpsideDown = Portrait | Landscape
    }

    public class UIWindow : UIView
    {
    }
}
