/*
 * Checks that the static Logger passes a message only when both its set level and the message's
 * own level allow it, and that the static Analytics hub forwards every call, plus a provider set
 * earlier, to each registered service. One Recorder class acts as logger, analytics service and
 * user identifier provider. It writes each call as a short line, so a test can compare both order
 * and content in one list.
 */
using System;
using System.Collections.Generic;
using CYRINO.Mobile.Analytics;
using CYRINO.Mobile.Analytics.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Xunit;

// Logger, Analytics and TaskHelper keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobile.Tests
{
    public class LoggerAndAnalyticsTests
    {
        /// <summary>
        /// Each call becomes one line prefixed with a letter or word; ReportException reads key "k"
        /// directly, so its parameters must hold that key.
        /// </summary>
        class Recorder : ILogger, IAnalyticsService, IUserIdentifierProvider
        {
            public readonly List<string> Lines = new List<string>();
            public IUserIdentifierProvider Provider;

            public void Debug(string message, string tag) => Lines.Add("D " + message);
            public void Warn(string message, string tag) => Lines.Add("W " + message);
            public void Error(string message, string tag) => Lines.Add("E " + message);
            public void Trace(string message, string tag) => Lines.Add("T " + message);

            public void SetUserIdentifierProvider(IUserIdentifierProvider provider) => Provider = provider;
            /// <summary>
            /// The value under "k" is appended straight after the name, so "e" with "1" gives
            /// "event e1"; null parameters append nothing.
            /// </summary>
            public void TrackEvent(string eventName, Dictionary<string, string> parameters) => Lines.Add("event " + eventName + parameters?["k"]);
            public void TrackView(string viewName, Dictionary<string, string> parameters) => Lines.Add("view " + viewName);
            public void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters) => Lines.Add("start " + eventName);
            public void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters) => Lines.Add("end " + eventName);
            public void ReportException(Exception exception, Dictionary<string, string> parameters, bool isFatal) =>
                Lines.Add($"exception {exception.Message} {parameters["k"]} {isFatal}");

            /// <summary>
            /// Returns no identifier, since these tests only check which provider object is passed
            /// on.
            /// </summary>
            public IUserIdentifier GetIdentifier() => null;
        }

        [Fact]
        public void Logger_PassesMessageOnlyWhenSetLevelAndMessageLevelAllowIt()
        {
            var log = new Recorder();
            // With the set level at Warn, Error and Warn pass and Debug is dropped.
            Logger.SetLogger(log, LogLevel.Warn);
            Logger.Error("e");
            Logger.Warn("w");
            Logger.Debug("dropped by set level");
            // Given message level Off, even an Error is dropped.
            Logger.Error("dropped by message level", LogLevel.Off);
            Logger.SetLogger(log, LogLevel.Verbose);
            // Under Verbose, a Trace given message level Debug is dropped, while one given Info
            // passes, and Debug at its default level passes.
            Logger.Trace("dropped by message level", LogLevel.Debug);
            Logger.Trace("t", LogLevel.Info);
            Logger.Debug("d");

            Assert.Equal(new[] { "E e", "W w", "T t", "D d" }, log.Lines);
        }

        [Fact]
        public void Analytics_HandsEveryCallAndEarlierProviderToEveryService()
        {
            var provider = new Recorder();
            // The provider is set before any service is registered; each service must still
            // receive it.
            Analytics.SetUserIdentifierProvider(provider);
            var first = new Recorder();
            var second = new Recorder();
            // The null entry sits between the two recorders; second still getting every line shows
            // the null does not stop forwarding.
            Analytics.SetAnalytics(new List<IAnalyticsService> { first, null, second });

            Analytics.TrackEvent("e", new Dictionary<string, string> { { "k", "1" } });
            Analytics.TrackView("v");
            Analytics.TrackTimedEventStart("t");
            Analytics.TrackTimedEventEnd("t");
            // The hub takes isFatal before the parameters, and the recorder prints it last:
            // "exception x 2 True".
            Analytics.ReportException(new Exception("x"), true, new Dictionary<string, string> { { "k", "2" } });
            Analytics.SetAnalytics(new List<IAnalyticsService>());

            foreach (var service in new[] { first, second })
            {
                Assert.Same(provider, service.Provider);
                Assert.Equal(new[] { "event e1", "view v", "start t", "end t", "exception x 2 True" }, service.Lines);
            }
        }
    }
}
