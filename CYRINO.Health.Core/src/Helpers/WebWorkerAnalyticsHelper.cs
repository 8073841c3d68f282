/*
 * Reports service-call timing and failures to analytics. CreateTimeEvent names a timed event after
 * the request URL, with its query and id-like segments removed. LogServiceCallException picks an
 * event name and properties from the exception's type, sends the event, and can attach that name
 * to the timed event. Callers start the returned handler, add parameters, then stop it to send the
 * duration with those parameters.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Util;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Helpers
{
    public static class WebWorkerAnalyticsHelper
    {
        private const string EventNameDefault = "Service Call";

        public static IAnalyticsTimeTrackEventHandler CreateTimeEvent(string url)
        {
            // The event name is the cleaned URL, so calls to the same route share one timed event
            // whatever their ids.
            return new TimeTrackWraper(CleanUrl(url));
        }

        public static void LogServiceCallException(IAnalyticsTimeTrackEventHandler timeTrackEventHandler, string url, Exception exception, string responseContent = null)
        {
            string exceptionName = LogServiceCallException(url, exception, responseContent);
            // Links the timed event to the separate failure event by that event's name.
            timeTrackEventHandler.AddParameter("Exception event name", exceptionName);
        }

        public static string LogServiceCallException(string url, Exception exception, string responseContent = null)
        {
            // Type patterns are tried in order, so an exception takes the first case its type
            // fits, and any other exception lands in the default case.
            switch (exception)
            {
                case AlbevanHttpException albevanHttpException:
                    // The HTTP case takes the response body from the exception itself, not from
                    // responseContent.
                    return LogHttpException(url, albevanHttpException);
                case WebException webException:
                    return LogWebException(url, webException, responseContent);
                case JsonSerializationException serializationException:
                    return LogSerializationException(url, serializationException, responseContent);
                default:
                    return LogException(url, exception, responseContent);
            }
        }

        private static string LogHttpException(string url, AlbevanHttpException albevanHttpException)
        {
            // The status code is written twice, once as ToString renders it and once cast to int,
            // so each status gets its own event name.
            string exceptionReason = $"{albevanHttpException.StatusCode} {(int) albevanHttpException.StatusCode}";
            string eventName = $"{EventNameDefault} HttpException - {exceptionReason}";

            var properties = new Dictionary<string, string> { ["URL"] = CleanUrl(url) };
            if (!string.IsNullOrEmpty(albevanHttpException.ResponseContentString))
            {
                properties.Add("Response Content", albevanHttpException.ResponseContentString);
            }

            Analytics.TrackEvent(eventName, properties);
            return eventName;
        }

        private static string LogWebException(string url, WebException webException, string responseContent)
        {
            string exceptionReason = $"{webException.Status} ";
            string eventName = $"{EventNameDefault} WebException - {exceptionReason}";

            var properties = new Dictionary<string, string> { ["URL"] = CleanUrl(url) };
            // Response Content is attached only when there is non-empty text to send.
            if (!string.IsNullOrEmpty(responseContent))
            {
                properties.Add("Response Content", responseContent);
            }

            Analytics.TrackEvent(eventName, properties);
            return eventName;
        }

        private static string LogSerializationException(string url, JsonSerializationException serializationException, string responseContent)
        {
            const string eventName = EventNameDefault + " JsonSerializationException";

            var properties = new Dictionary<string, string>
            {
                ["URL"] = CleanUrl(url),
                ["Exception Message"] = serializationException.Message
            };

            if (!string.IsNullOrEmpty(responseContent))
            {
                properties.Add("Response Content", responseContent);
            }

            Analytics.TrackEvent(eventName, properties);
            return eventName;
        }

        private static string LogException(string url, Exception exception, string responseContent)
        {
            // GetType() renders the full type name, such as "Service Call
            // System.TimeoutException", so each exception type gets its own event.
            string eventName = $"{EventNameDefault} {exception.GetType()}";

            var properties = new Dictionary<string, string>
            {
                ["URL"] = CleanUrl(url),
                ["Exception Message"] = exception.Message
            };

            if (!string.IsNullOrEmpty(responseContent))
            {
                properties.Add("Response Content", responseContent);
            }

            Analytics.TrackEvent(eventName, properties);
            return eventName;
        }

        private static string CleanUrl(string url)
        {
            // Trace: "api/users/42/items?x=1" loses its query, splits into "api", "users", "42",
            // "items", keeps the first part as is, and is rebuilt as "api/users/{int}/items".
            var substringIndex = url.IndexOf('?');
            if (substringIndex != -1)
            {
                url = url.Substring(0, substringIndex);
            }

            string[] components = url.Split('/');

            System.Text.StringBuilder clearUrl = new System.Text.StringBuilder();
            clearUrl.Append(components[0]); //protocol 

            for (int i = 1; i < components.Length; i++)
            {
                string item = components[i];

                // Integer and GUID segments become placeholders; the parsed values themselves are
                // not used.
                if (int.TryParse(item, out int port))
                {
                    clearUrl.Append("/{int}");
                }
                else if (Guid.TryParse(item, out Guid guid))
                {
                    clearUrl.Append("/{guid}");
                }
                else
                {
                    clearUrl.Append($"/{item}");
                }

            }

            return clearUrl.ToString();
        }

        /// <summary>
        /// Collects parameters in memory and sends them only when the timed event ends; Start sends
        /// none.
        /// </summary>
        private class TimeTrackWraper : IAnalyticsTimeTrackEventHandler
        {
            private readonly string _name;
            private readonly Dictionary<string, string> _data = new Dictionary<string, string>();

            public TimeTrackWraper(string name)
            {
                _name = name;
            }

            public void Start()
            {
                Analytics.TrackTimedEventStart(_name, null);
            }

            public void Stop()
            {
                Analytics.TrackTimedEventEnd(_name, _data);
            }

            public void AddParameter(string key, string value)
            {
                // Parameters are assigned by key, so a repeated key keeps its last value.
                _data[key] = value;
            }
        }
    }
}
