// Stands in for Com.Adobe.Mobile.Analytics of the Adobe Mobile SDK: states, actions and timed actions are
// written to the log; a timed action's end logs how long it ran.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Adobe.Mobile
{
    /// <summary>
    /// Unlike the Adobe Mobile SDK, which sends these calls to its servers, each call is only
    /// logged to standard error here, with start times kept to report how long timed actions ran.
    /// </summary>
    public static class Analytics
    {
        static readonly Dictionary<string, DateTime> timedActions = new Dictionary<string, DateTime>();

        public static void TrackState(string state, IDictionary<string, Java.Lang.Object> contextData)
        {
            Config.Log($"state {state}{Format(contextData)}");
        }

        public static void TrackAction(string action, IDictionary<string, Java.Lang.Object> contextData)
        {
            Config.Log($"action {action}{Format(contextData)}");
        }

        public static void TrackTimedActionStart(string action, IDictionary<string, Java.Lang.Object> contextData)
        {
            lock (timedActions)
                timedActions[action] = DateTime.UtcNow;
            Config.Log($"timed action {action} started{Format(contextData)}");
        }

        public static void TrackTimedActionUpdate(string action, IDictionary<string, Java.Lang.Object> contextData)
        {
            Config.Log($"timed action {action} updated{Format(contextData)}");
        }

        public static void TrackTimedActionEnd(string action, IDictionary<string, Java.Lang.Object> contextData)
        {
            DateTime start;
            bool known;
            lock (timedActions)
            {
                known = timedActions.TryGetValue(action, out start);
                timedActions.Remove(action);
            }
            Config.Log(known ? $"timed action {action} ended after {(DateTime.UtcNow - start).TotalSeconds:0.0} s{Format(contextData)}"
                             : $"timed action {action} ended, but was never started");
        }

        static string Format(IDictionary<string, Java.Lang.Object> contextData) =>
            contextData == null ? "" : " {" + string.Join(", ", contextData.Select(p => $"{p.Key}={p.Value}")) + "}";
    }
}
