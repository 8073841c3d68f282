/*
 * Contract that each analytics backend implements. Util.Analytics sends every call to a list of
 * these, and its static wrappers default parameters to null, so implementations can receive null.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.Mobile.Analytics.Interfaces {
    public interface IAnalyticsService {
        void SetUserIdentifierProvider(IUserIdentifierProvider provider);
        void TrackEvent(string eventName, Dictionary<string, string> parameters);
        void TrackView(string viewName, Dictionary<string, string> parameters);
        void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters);
        void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters);
        void ReportException(Exception exception, Dictionary<string, string> parameters, bool isFatal);
    }
}
