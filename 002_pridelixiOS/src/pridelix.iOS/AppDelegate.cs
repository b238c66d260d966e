using System;
using System.Linq;
using Foundation;
using FFImageLoading.Forms.Platform;
using Prism;
using Prism.Ioc;
using Rg.Plugins.Popup;
using pridelix.CustomBase;
using pridelix.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Initializer;
using UIKit;
using WebKit;
using pridelix.Renderers;
using Xamarin.Forms.Platform.iOS;
using pridelix.Interfaces.Platform;
using UserNotifications;
using Prism.Navigation;
using Prism.Services;
using pridelix.iOS.Services;
using pridelix.Helpers;
using pridelix.Services;

namespace pridelix.iOS
{
    // The UIApplicationDelegate for the application. This class is responsible for launching the
    // User Interface of the application, as well as listening (and optionally responding) to
    // application events from iOS.
    [Register("AppDelegate")]
    public partial class AppDelegate : FormsApplicationDelegate, IPlatformInitializer
    {
        //Alert var
        bool showNotification;

        //Page Orientation

        public bool IsLandScapePage { private get; set; }
        public static bool AllowRotation = false;

        //Register Types
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IPlatformInitializer>(this);
        }

        public override void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
            try
            {
                RegisterPush(ref deviceToken);
            }
            catch (Exception ex)
            {

            }
        }

        public override void ReceivedRemoteNotification(UIApplication application, NSDictionary userInfo)
        {
            var state = string.Empty;
            switch (application.ApplicationState)
            {
                case UIApplicationState.Background:
                    state = "background";
                    break;
                case UIApplicationState.Inactive:
                    state = "inactive";
                    if (showNotification)
                    {
                        var notification = new UILocalNotification()
                        {
                            AlertTitle = AlertHelper.NotificationTitle,
                            AlertBody = AlertHelper.NotificationBody,
                            TimeZone = NSTimeZone.DefaultTimeZone,
                            ApplicationIconBadgeNumber = 0
                        };

                        UIApplication.SharedApplication.PresentLocalNotificationNow(notification);
                    }

                    break;
                case UIApplicationState.Active:
                    state = "active";
                    break;
                default:
                    break;
            }

            if (userInfo == null)
                return;
            var nKey = new NSString("aps");
            var ainfo = userInfo[nKey] as NSDictionary;
            if (ainfo == null)
                return;
            var nkey = new NSString("alert");
            var pushd = ainfo[nkey] as NSDictionary;
            if (pushd == null)
                return;
            var message = pushd["body"] as NSString;
            var title = pushd["title"] as NSString;
            var nkal = new NSString("notifyType");
            var notificationTypeString = ainfo[nkal] as NSString;
        }
        public override void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
        {
            if (error != null)
            {
                Console.WriteLine("Failed");
            }
        }

        public void RequestRegisterForPush()
        {
            if (UIDevice.CurrentDevice.CheckSystemVersion(10, 0))
            {
                UNUserNotificationCenter center = UNUserNotificationCenter.Current;
                center.RequestAuthorization(UNAuthorizationOptions.Alert | UNAuthorizationOptions.Sound | UNAuthorizationOptions.Badge, (granted, error) =>
                {
                    if (granted)
                    {
                        InvokeOnMainThread(() => {
                            UIApplication.SharedApplication.RegisterForRemoteNotifications();
                        });
                    }
                });
            }
        }
    }
}
