/*
 * Implements IFirebaseAnalyticsService on Firebase Analytics and Crashlytics. Public calls turn
 * string dictionaries into NSDictionary bundles through Bundle and log them through
 * LogEventWithBundle. Page and web names are logged as ScreenView events with the screen class
 * "page" or "web". Exceptions are recorded as an NSError whose domain is the exception's full type
 * name, with code 0 and the message under NSLocalizedDescription.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using Firebase.Crashlytics;
using pridelix.Helpers.Extensions;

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
            Analytics.SetUserId(userId);

        }

        public void SetPageName(string pageName)
        {
            LogScreenView(pageName, "page");

        }

        public void SetWebPageName(string pageName)
        {
            LogScreenView(pageName, "web");

        }

        public void LogEvent(string eventAction, string eventName)
        {
            // The arguments are swapped when passed on: LogEvent("tap", "login") logs the event
            // "login" with an Action parameter of "tap".
            LogEvent(eventName, new Dictionary<string, string> { [AnalyticsHelper.ParameterNames.Action] = eventAction });

        }


        public void LogEvent(string eventName, IDictionary<string, string> eventParams)
        {
            LogEventWithBundle(eventName, Bundle(eventParams));

        }

        void LogEventWithBundle(string eventName, NSDictionary<NSString, NSObject> bundle)
        {
            Analytics.LogEvent(eventName, bundle);

        }

        public void RegisterCrash(System.Exception exception)
        {
            Crashlytics.SharedInstance.RecordError(new NSError(new NSString(exception.GetType().FullName), 0,
                Bundle(new Dictionary<string, string> { ["NSLocalizedDescription"] = exception.Message })));

        }

        void LogScreenView(string screenName, string screenClass)
        {
            LogEventWithBundle(EventNamesConstants.ScreenView.ToString(), Bundle(new Dictionary<string, string>
            {
                [ParameterNamesConstants.ScreenName.ToString()] = screenName,
                [ParameterNamesConstants.ScreenClass.ToString()] = screenClass
            }));
        }

        /// <summary>
        /// Values and Keys of the same dictionary enumerate in matching order, so objects and keys
        /// line up pair by pair. An empty dictionary gives an empty bundle.
        /// </summary>
        static NSDictionary<NSString, NSObject> Bundle(IDictionary<string, string> values) =>
            NSDictionary<NSString, NSObject>.FromObjectsAndKeys(
                values.Values.Select(v => (NSObject)new NSString(v)).ToArray(),
                values.Keys.Select(k => new NSString(k)).ToArray());
    }
}
