/*
 * Static hub that forwards each tracking and exception call to every registered IAnalyticsService.
 * The service list and the user identifier provider are shared static state. The provider is
 * remembered, so services registered later still receive it whichever of SetAnalytics and
 * SetUserIdentifierProvider is called first. Null entries in the list are skipped by the
 * null-conditional calls.
 */
using CYRINO.Mobile.Analytics;
using CYRINO.Mobile.Analytics.Interfaces;
using System;
using System.Collections.Generic;
using CYRINO.Mobile.Logging;

namespace CYRINO.Mobile.Util {
    public static class Analytics {

        /// <summary>
        /// Starts empty, so calls made before SetAnalytics reach no service instead of throwing.
        /// </summary>
        private static List<IAnalyticsService> _analyticsServices = new List<IAnalyticsService>();
        private static IUserIdentifierProvider _provider;
        private static LogLevel _logLevel = LogLevel.NoLog;

        public static void SetAnalytics(List<IAnalyticsService> analyticsServices) {
            // The caller's list reference is stored, not copied, so later changes to that list
            // change who receives calls; it must not be null because every loop below iterates it.
            _analyticsServices = analyticsServices;

            // Replays a provider set earlier onto the newly supplied services.
            if (_provider != null) SetUserIdentifierProvider(_provider);
        }

        public static void SetUserIdentifierProvider(IUserIdentifierProvider provider) {
            _provider = provider;
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.SetUserIdentifierProvider(provider);
        }

        public static void TrackEvent(string eventName, Dictionary<string, string> parameters = null) {
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.TrackEvent(eventName, parameters);
        }

        public static void TrackView(string viewName, Dictionary<string, string> parameters = null) {
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.TrackView(viewName, parameters);
        }

        public static void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters = null) {
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.TrackTimedEventStart(eventName, parameters);
        }

        public static void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters = null) {
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.TrackTimedEventEnd(eventName, additionalParameters);
        }
        
        /// <summary>
        /// isFatal comes before parameters here, the reverse of IAnalyticsService.ReportException,
        /// and the call below passes them in the interface's order.
        /// </summary>
        public static void ReportException(Exception exception, bool isFatal = false, Dictionary<string, string> parameters = null) {
            foreach (IAnalyticsService analyticsService in _analyticsServices) analyticsService?.ReportException(exception, parameters, isFatal);
        }
    }
}
