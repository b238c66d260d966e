/*
 * Analytics and crash-reporting calls: the user id, screen and web page names, events and
 * exceptions.
 */
using System;
using System.Collections.Generic;

namespace pridelix.Interfaces.Platform
{
    public interface IFirebaseAnalyticsService
    {
        void SetUserId(string userId);

        void SetPageName(string pageName);

        void SetWebPageName(string pageName);

        /// <summary>
        /// Two overloads: one takes an action and a name, the other a name with key-value
        /// parameters.
        /// </summary>
        void LogEvent(string eventAction, string eventName);

        void LogEvent(string eventName, IDictionary<string, string> eventParams);

        void RegisterCrash(Exception exception);
    }
}
