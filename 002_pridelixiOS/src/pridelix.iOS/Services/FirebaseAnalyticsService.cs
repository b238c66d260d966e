using System.Collections.Generic;

using Foundation;
using pridelix.Interfaces.Platform;
using pridelix.Models;
using UIKit;

namespace pridelix.iOS.Services
{
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        public void SetUserId(string userId)
        {

        }

        public void SetPageName(string pageName)
        {

        }

        public void SetWebPageName(string pageName)
        {

        }

        public void LogEvent(string eventAction, string eventName)
        {

        }


        public void LogEvent(string eventName, IDictionary<string, string> eventParams)
        {

        }

        void LogEventtWithBundle(string eventName, NSDictionary<NSString, NSObject> bundle)
        {

        }

        public void RegisterCrash(System.Exception exception)
        {

        }
    }
}
