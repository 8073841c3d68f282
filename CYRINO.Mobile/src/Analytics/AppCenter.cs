/*
 * Sends analytics events and handled exceptions to App Center through the IAnalyticsService
 * contract. The constructor starts the SDK with the Analytics and Crashes services. TrackEvent and
 * ReportException forward a call only when IsInitialized confirms that Analytics is enabled, and
 * that check runs again on every call. The instance LogLevel controls whether the error logged by
 * a failed check is written.
 */
using CYRINO.Mobile.Analytics.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYRINO.Mobile.Analytics {
    public class AppCenter : IAnalyticsService {

        public AppCenter(string appIdentifier) {
            Microsoft.AppCenter.AppCenter.Start(appIdentifier, typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
        }

        public bool IsInitialized {
            // Runs the async check on the thread pool and blocks on Result, so each tracking call
            // waits for IsEnabledAsync to complete; the answer is never cached.
            get { return Task.Run(() => {return CheckInitialized(); }).Result; }
        }

        public LogLevel LogLevel { get; set; }

        public void ReportException(Exception exception, Dictionary<string, string> parameters, bool isFatal) {
            if (IsInitialized) Crashes.TrackError(exception, parameters);
        }

        public void SetUserIdentifierProvider(IUserIdentifierProvider provider) {
        }

        public void TrackEvent(string eventName, Dictionary<string, string> parameters) {
            if (IsInitialized) Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, parameters);
        }

        public void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters) {
        }

        public void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters) {
        }

        public void TrackView(string viewName, Dictionary<string, string> parameters) {
        }

        private async Task<bool> CheckInitialized() {
            if (!await Microsoft.AppCenter.Analytics.Analytics.IsEnabledAsync()) {
                // Because this instance's LogLevel is passed, the message appears only when both
                // it and Logger.LogLevel are Error or higher; with the property left at its
                // default of NoLog, nothing is written.
                Logger.Error("App Center Analytics: App Center not initialized. You must initialize it for each platform individually. https://docs.microsoft.com/en-us/appcenter/sdk/getting-started/xamarin", LogLevel);
                return false;
            }
            return true;
        }
    }
}
