/*
 * Thin wrappers that forward exceptions, state changes and user actions to Analytics. Each one
 * attaches a single-entry details dictionary only when its optional text is non-empty.
 */
using System;
using CYRINO.Mobile.Util;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Extensions
{
    public static class AnalyticsEx
    {
        public static void TrackException(
            this Exception exception,
            bool isFatal = false,
            string additionalMessage = null)
        {
            // With no message, details stays null rather than an empty dictionary, so Analytics
            // receives null.
            Dictionary<string, string> details = null;
            if (!string.IsNullOrEmpty(additionalMessage))
            {
                details = new Dictionary<string, string> { { "Message", additionalMessage } };
            }

            Analytics.ReportException(exception, isFatal, details);
        }

        public static void TrackState(string category, string action, string message)
        {
            // The event name joins both parts; for example, category "Login" and action "Tap" give
            // "Login : Tap".
            string name = $"{category} : {action}";
            Dictionary<string, string> details = null;
            if (!string.IsNullOrEmpty(message))
            {
                details = new Dictionary<string, string> { { "Message", message } };
            }

            Analytics.TrackEvent(name, details);
        }

        /// <summary>
        /// The action string itself becomes the event name, and the page name goes under the "Page"
        /// key.
        /// </summary>
        public static void TrackAction(this string action, string pageName)
        {
            Dictionary<string, string> details = null;
            if (!string.IsNullOrEmpty(pageName))
            {
                details = new Dictionary<string, string> { { "Page", pageName } };
            }

            Analytics.TrackEvent(action, details);
        }
    }
}
