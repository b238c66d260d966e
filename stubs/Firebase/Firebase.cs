// Stand-in for Firebase (Xamarin.Firebase.iOS.Analytics and Xamarin.Firebase.iOS.Crashlytics packages): events, the user id and recorded errors are kept in memory, nothing is sent.
using System.Collections.Generic;
using Foundation;

namespace Firebase.Analytics
{
    public static class EventNamesConstants
    {
        public static NSString ScreenView { get; } = new NSString("screen_view");
    }

    public static class ParameterNamesConstants
    {
        public static NSString ScreenName { get; } = new NSString("screen_name");
        public static NSString ScreenClass { get; } = new NSString("screen_class");
    }

    public class Analytics
    {
        static readonly object Gate = new object();
        static readonly List<(string Name, NSDictionary Parameters)> Logged = new List<(string, NSDictionary)>();

        // Stand-in only: the events logged so far, in order.
        public static IReadOnlyList<(string Name, NSDictionary Parameters)> LoggedEvents
        {
            get
            {
                lock (Gate)
                    return Logged.ToArray();
            }
        }

        public static string UserId { get; private set; }

        /// <summary>
        /// Any name is kept here; Firebase drops events whose names break its naming rules.
        /// </summary>
        public static void LogEvent(string name, NSDictionary<NSString, NSObject> parameters)
        {
            lock (Gate)
                Logged.Add((name, parameters));
        }

        public static void SetUserId(string userId) => UserId = userId;
    }
}

namespace Firebase.Crashlytics
{
    public class Crashlytics
    {
        readonly List<NSError> _errors = new List<NSError>();

        public static Crashlytics SharedInstance { get; } = new Crashlytics();

        // Stand-in only: the errors recorded so far.
        public IReadOnlyList<NSError> RecordedErrors
        {
            get
            {
                lock (_errors)
                    return _errors.ToArray();
            }
        }

        public void RecordError(NSError error)
        {
            lock (_errors)
                _errors.Add(error);
        }
    }
}
