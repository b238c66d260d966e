/*
 * Starts the Xamarin.Forms app on iOS and handles its push notifications. FinishedLaunching
 * initializes Forms and the popup and cached-image plugins, loads App with this delegate, then
 * asks for notification permission. Prism calls RegisterTypes through IPlatformInitializer to add
 * the platform services. When iOS returns a device token, it is kept as a hex string in
 * PushDeviceToken. Incoming remote notifications copy their aps alert title and body into
 * AlertHelper. The orientations the app supports follow the static AllowRotation flag.
 */
using System;
using System.Linq;
using Foundation;
using FFImageLoading.Forms.Platform;
using Prism;
using Prism.Ioc;
using Rg.Plugins.Popup;
using Xamarin.Forms;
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
        /// <summary>
        /// Static so a page renderer can change it without holding the delegate; iOS reads it
        /// through GetSupportedInterfaceOrientations every time it asks which orientations are
        /// allowed.
        /// </summary>
        public static bool AllowRotation = false;

        // The device token RegisterPush received (hex), kept for the push backend.
        public string PushDeviceToken { get; private set; }

        public override bool FinishedLaunching(UIApplication app, NSDictionary options)
        {
            // Forms must be initialized before LoadApplication builds any pages, and the plugins
            // must be ready before their controls render.
            Forms.Init();
            Popup.Init();
            CachedImageRenderer.Init();
            LoadApplication(new App(this));
            // Only starts the permission request; the token arrives later in
            // RegisteredForRemoteNotifications, or the failure arrives in
            // FailedToRegisterForRemoteNotifications.
            RequestRegisterForPush();

            return base.FinishedLaunching(app, options);
        }

        // A LandscapePage (its renderer sets AllowRotation) may turn; every other page stays portrait.
        public override UIInterfaceOrientationMask GetSupportedInterfaceOrientations(UIApplication application, UIWindow forWindow)
        {
            return AllowRotation ? UIInterfaceOrientationMask.AllButUpsideDown : UIInterfaceOrientationMask.Portrait;
        }

        //Register Types
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Registers this same delegate instance, so the container hands back the object iOS
            // created instead of building a new one.
            containerRegistry.RegisterInstance<IPlatformInitializer>(this);
            containerRegistry.RegisterSingleton<IFirebaseAnalyticsService, FirebaseAnalyticsService>();
            containerRegistry.RegisterSingleton<IDeviceInfoService, DeviceInfoService>();
        }

        void RegisterPush(ref NSData deviceToken)
        {
            // Bytes become uppercase hex with the dashes removed, e.g. bytes 0x0A,0xFF give
            // "0A-FF" and then "0AFF".
            PushDeviceToken = BitConverter.ToString(deviceToken.ToArray()).Replace("-", string.Empty);
        }

        public override void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
            try
            {
                // An exception during the conversion is caught and dropped, so PushDeviceToken
                // keeps its earlier value.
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
                    // Shows the title and body stored by an earlier notification, because
                    // AlertHelper is only updated from this payload after the switch.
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

            // The expected shape is aps → alert → {title, body}. If any level is missing or is not
            // a dictionary (for example, alert given as a plain string), the method returns and
            // leaves AlertHelper unchanged.
            if (userInfo == null)
                return;
            var apsKey = new NSString("aps");
            var apsDictionary = userInfo[apsKey] as NSDictionary;
            if (apsDictionary == null)
                return;
            var alertKey = new NSString("alert");
            var alertDictionary = apsDictionary[alertKey] as NSDictionary;
            if (alertDictionary == null)
                return;
            var message = alertDictionary["body"] as NSString;
            var title = alertDictionary["title"] as NSString;
            // A missing title or body is stored as null and overwrites the earlier value.
            AlertHelper.NotificationTitle = title?.ToString();
            AlertHelper.NotificationBody = message?.ToString();
            var notifyTypeKey = new NSString("notifyType");
            // notifyType is read from the aps level, not from inside alert.
            var notificationTypeString = apsDictionary[notifyTypeKey] as NSString;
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
            // Below iOS 10 no authorization is requested, so registration is never started and no
            // token is received.
            if (UIDevice.CurrentDevice.CheckSystemVersion(10, 0))
            {
                UNUserNotificationCenter center = UNUserNotificationCenter.Current;
                center.RequestAuthorization(UNAuthorizationOptions.Alert | UNAuthorizationOptions.Sound | UNAuthorizationOptions.Badge, (granted, error) =>
                {
                    if (granted)
                    {
                        // The authorization callback can run off the main thread, so remote
                        // registration is sent back to the main thread.
                        InvokeOnMainThread(() => {
                            UIApplication.SharedApplication.RegisterForRemoteNotifications();
                        });
                    }
                });
            }
        }
    }
}
