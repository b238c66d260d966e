// Stand-in for Xamarin.iOS (UserNotifications framework): authorization requests are recorded and answered from a setting a test controls.
using System;
using System.Collections.Generic;
using Foundation;

namespace UserNotifications
{
    [Flags]
    public enum UNAuthorizationOptions : ulong
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4,
    }

    public class UNUserNotificationCenter : NSObject
    {
        public static UNUserNotificationCenter Current { get; } = new UNUserNotificationCenter();

        // Stand-in only: the person's answer to the permission prompt (refused unless a test grants it).
        public bool GrantsAuthorization { get; set; }

        // Stand-in only: the options of every authorization request, in order.
        public List<UNAuthorizationOptions> AuthorizationRequests { get; } = new List<UNAuthorizationOptions>();

        public void RequestAuthorization(UNAuthorizationOptions options, Action<bool, NSError> completionHandler)
        {
            AuthorizationRequests.Add(options);
            completionHandler(GrantsAuthorization, null);
        }
    }
}
