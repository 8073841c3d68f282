/*
 * Runs the app's WebWorker against a local HttpListener. The tests check how HTTP outcomes become
 * NetworkStatus values through BaseApiService, that the subscription header is sent, and which
 * timed analytics events a call emits. The constructor picks a free loopback port, starts the
 * listener and starts a background Serve loop that answers each request by its path. Dispose
 * closes the listener, which ends that loop. Api wraps a typed GET so that any exception becomes a
 * status, and TimedEvents records the start and end events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Analytics;
using CYRINO.Mobile.Analytics.Interfaces;
using CYRINO.Mobile.Util;
using Xunit;

namespace Core.Tests
{
    public class WebWorkerTests : IDisposable
    {
        /// <summary>
        /// Each call gets a new HttpClient.
        /// </summary>
        class ClientProvider : IHttpClientProvider
        {
            public HttpClient GetClient() => new HttpClient();
        }

        /// <summary>
        /// An API service of the app's kind: a failed call becomes a status through ExceptionResponse.
        /// </summary>
        class Api : BaseApiService
        {
            public Api(IWebWorker worker) : base(worker) { }

            /// <summary>
            /// On success the deserialized body is wrapped with Success; any exception, a timeout
            /// included, goes to ExceptionResponse, which picks the status.
            /// </summary>
            public async Task<ResponseWrapper<T>> Get<T>(string url, int timeout = 30000) where T : new()
            {
                try
                {
                    return new ResponseWrapper<T>(NetworkStatus.Success, await WebWorker.GetAsync<T>(url, timeout));
                }
                catch (Exception e)
                {
                    return ExceptionResponse<T>(e, url, false);
                }
            }
        }

        /// <summary>
        /// An analytics backend that notes the timed events, with the failure named on an end.
        /// </summary>
        class TimedEvents : IAnalyticsService
        {
            /// <summary>
            /// Each add locks Lines, so calls from different threads cannot interleave their writes
            /// to the list.
            /// </summary>
            public readonly List<string> Lines = new List<string>();

            public void TrackTimedEventStart(string eventName, Dictionary<string, string> parameters) { lock (Lines) Lines.Add("start " + eventName); }
            public void TrackTimedEventEnd(string eventName, Dictionary<string, string> additionalParameters)
            {
                // An end names the failure only when its parameters hold the "Exception event
                // name" key; a successful end is just "end" and the event name.
                lock (Lines) Lines.Add("end " + eventName + (additionalParameters.TryGetValue("Exception event name", out var failure) ? " " + failure : ""));
            }
            public void SetUserIdentifierProvider(IUserIdentifierProvider provider) { }
            public void TrackEvent(string eventName, Dictionary<string, string> parameters) { }
            public void TrackView(string viewName, Dictionary<string, string> parameters) { }
            public void ReportException(Exception exception, Dictionary<string, string> parameters, bool isFatal) { }
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _base;
        private string _subscriptionKey;

        public WebWorkerTests()
        {
            // Binding to port 0 makes the OS pick a free port, and the probe is stopped right away
            // so the HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _base = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(_base);
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            // GetContextAsync throws once Dispose closes the listener, and the catch ends the
            // loop.
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); } catch { return; }
                // Each request is handled on its own task, so a slow reply does not hold up the
                // next accept.
                _ = Task.Run(async () =>
                {
                    var path = context.Request.Url.AbsolutePath;
                    // Keeps the header of the latest request only.
                    _subscriptionKey = context.Request.Headers[BaseApiService.DefaultApiSubscriptionHeader];
                    // /slow waits 3 seconds, well past the 300 ms timeout the test passes.
                    if (path == "/slow") await Task.Delay(3000);
                    context.Response.StatusCode = path == "/401" ? 401 : path == "/404" ? 404 : 200;
                    // Every path gets the same package JSON body, error paths included.
                    var body = Encoding.UTF8.GetBytes("{\"Name\":\"Day pass\",\"Category\":\"DayPass\",\"UsageCount\":3}");
                    // Writing or closing can fail once the client has given up, as after a
                    // timeout, and the catch swallows that.
                    try { await context.Response.OutputStream.WriteAsync(body); context.Response.Close(); } catch { }
                });
            }
        }

        public void Dispose() => _listener.Close();

        [Fact]
        public async Task CallsMapToNetworkStatus()
        {
            var api = new Api(new WebWorker(new ClientProvider()));

            var ok = await api.Get<Package>(_base + "package");
            Assert.Equal(NetworkStatus.Success, ok.Status);
            Assert.Equal(PackageCategory.DayPass, ok.Result.Category);
            Assert.Equal(3, ok.Result.UsageCount);
            // Checked right after the first call, before later requests overwrite the field.
            Assert.Equal(AppSettings.MobileAzureKey, _subscriptionKey);

            Assert.Equal(NetworkStatus.Unauthorized, (await api.Get<Package>(_base + "401")).Status);
            Assert.Equal(NetworkStatus.NotFound404, (await api.Get<Package>(_base + "404")).Status);
            // A call that runs past its timeout maps to ServiceUnavailable.
            Assert.Equal(NetworkStatus.ServiceUnavailable, (await api.Get<Package>(_base + "slow", 300)).Status);
        }

        [Fact]
        public async Task TimedCallEventsEnd_AndAFailureIsNamedOnTheEnd()
        {
            var events = new TimedEvents();
            // Analytics is static, so the recorder is swapped in here and an empty list is
            // restored in finally, even if a call throws.
            Analytics.SetAnalytics(new List<IAnalyticsService> { events });
            try
            {
                var api = new Api(new WebWorker(new ClientProvider()));
                await api.Get<Package>(_base + "package");
                await api.Get<Package>(_base + "404");
            }
            finally
            {
                Analytics.SetAnalytics(new List<IAnalyticsService>());
            }

            // The 404 call is logged under {int}, so its numeric path segment is replaced in the
            // event name, and its end names the failure. Lines are filtered by the base URL, so
            // only this test's calls count.
            Assert.Equal(new[] { $"start {_base}package", $"end {_base}package", $"start {_base}{{int}}", $"end {_base}{{int}} Service Call HttpException - NotFound 404" },
                events.Lines.Where(l => l.Contains(_base)));
        }
    }
}
