/*
 * Sends HTTP requests with JSON headers and bodies, and turns the responses into strings, bytes or
 * deserialized objects. Most calls take a client from the shared provider through GetRequest and
 * build a message through GetRequestMessage, which adds the instance's Headers, a JSON Accept
 * header and an optional JSON body. They then send it, await AlbevanEnsureSuccessStatusCodeAsync
 * on the response, and start and stop a time event from WebWorkerAnalyticsHelper around the call.
 * Failures go through ProcessException and are rethrown, except in the two byte-array methods,
 * which log and return an empty array.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Platform;
using Newtonsoft.Json;
using System.IO;

namespace CYRINO.Health.Core
{
    public class WebWorker : IWebWorker, IDisposable
    {
        private const string ServiceRequestCallEvent = "Service Call (for Test)";
        /// <summary>
        /// Static, so every constructor call replaces the provider used by all instances, including
        /// instances created earlier.
        /// </summary>
        private static IHttpClientProvider _httpClientProvider { get; set; }
        private static readonly HttpMethod PatchMethod = new HttpMethod("PATCH");

        /// <summary>
        /// Copied onto every request message built by GetRequestMessage, so changes apply to
        /// requests built afterwards.
        /// </summary>
        public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        public WebWorker(IHttpClientProvider client)
        {
            // A null provider falls back to the one registered in the MvvmCross container.
            _httpClientProvider = client ?? Mvx.Resolve<IHttpClientProvider>();
        }

        /// <summary>
        /// Posts content (a string is sent as-is) with a 15 s default timeout and returns the body
        /// bytes. No time event is used, and any failure, cancellation included, is logged and
        /// turned into an empty array, so an empty result can also mean an error.
        /// </summary>
        public async Task<byte[]> PostStringAndDownloadDataAsync(string url, string content, CancellationToken token, int timeout = 15000)
        {
            try
            {
                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Post, timeout, content))
                {
                    var response = await client.SendAsync(requestMessage,token).ConfigureAwait(false);
                    await response.AlbevanEnsureSuccessStatusCodeAsync().ConfigureAwait(false);
                    return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                WebWorkerAnalyticsHelper.LogServiceCallException(url, ex, null);
                return new byte[0];
            }
        }

        public JsonSerializerSettings JsonSerializerSettings { get; set; }

        public async Task<string> GetStringAsync(string url, int timeout = 30000, CancellationToken token = default(CancellationToken))
        {
            // The time event is created before the try so ProcessException can log and stop it on
            // failure. On success it is stopped only after AlbevanEnsureSuccessStatusCodeAsync
            // completes.
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Get, timeout))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);
                    await response.AlbevanEnsureSuccessStatusCodeAsync().ConfigureAwait(false);

                    timeTrackHandler.Stop();

                    return await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                throw;
            }
        }

        /// <summary>
        /// Deserializes the body into TResponse through GetResult, which first awaits
        /// AlbevanEnsureSuccessStatusCodeAsync.
        /// </summary>
        public async Task<TResponse> GetAsync<TResponse>(string url, int timeout = 30000, CancellationToken token = default(CancellationToken)) where TResponse : new()
        {
            string responseContent = null;

            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Get, timeout))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    var result = await GetResult<TResponse>(response);

                    timeTrackHandler.Stop();

                    return result;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler, responseContent);
                throw;
            }
        }

        /// <summary>
        /// toPost follows GetRequestMessage's body rule: a string is sent as-is, and anything else
        /// is serialized with JsonSerializerSettings.
        /// </summary>
        public async Task<TResponse> PostObjectAsync<TResponse, TRequest>(string url, TRequest toPost, int timeout = 30000, CancellationToken token = default(CancellationToken)) where TResponse : new() where TRequest : class
        {
            string responseContent = null;

            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Post, timeout, toPost))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    var result = await GetResult<TResponse>(response);

                    timeTrackHandler.Stop();

                    return result;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler, responseContent);
                throw;
            }
        }

        /// <summary>
        /// AlbevanEnsureSuccessStatusCodeAsync isn't awaited here, so the body is returned as text
        /// whatever the status.
        /// </summary>
        public async Task<string> PostStringAsync(string url, string toPost, int timeout = 30000, CancellationToken token = default(CancellationToken))
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Post, timeout, toPost))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    var result = await response.Content.ReadAsStringAsync();

                    timeTrackHandler.Stop();

                    return result;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                throw;
            }
        }

        /// <summary>
        /// Only AlbevanEnsureSuccessStatusCodeAsync is awaited on the response; the body is not
        /// read.
        /// </summary>
        public async Task PutAsync<TRequest>(string url, TRequest content, int timeout = 30000, CancellationToken token = default(CancellationToken))
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Put, timeout, content))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    await response.AlbevanEnsureSuccessStatusCodeAsync().ConfigureAwait(false);

                    timeTrackHandler.Stop();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                throw;
            }
        }

        /// <summary>
        /// Works like the single-type PutAsync, but the body is deserialized into TResponse by
        /// GetResult.
        /// </summary>
        public async Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest toPost, int timeout = 30000, CancellationToken token = default(CancellationToken)) where TRequest : class where TResponse : new()
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Put, timeout, toPost))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);
                    var result = await GetResult<TResponse>(response);

                    timeTrackHandler.Stop();

                    return result;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler, string.Empty);
                throw;
            }
        }


        /// <summary>
        /// Follows the same flow as PutAsync, using the shared PATCH method. The timer is stopped
        /// after the client and message are disposed.
        /// </summary>
        public async Task PatchAsync<TRequest>(string url, TRequest content, int timeout = 30000, CancellationToken token = default(CancellationToken))
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, PatchMethod, timeout, content))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    await response.AlbevanEnsureSuccessStatusCodeAsync().ConfigureAwait(false);
                }
                timeTrackHandler.Stop();
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                throw;
            }
        }

        /// <summary>
        /// Sends a DELETE with a body built by the same rule as POST and PUT.
        /// </summary>
        public async Task DeleteAsync<TRequest>(string url, TRequest content, int timeout = 30000, CancellationToken token = default(CancellationToken))
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                using (var client = GetRequest(url))
                using (var requestMessage = GetRequestMessage(client, url, HttpMethod.Delete, timeout, content))
                {
                    var response = await client.SendAsync(requestMessage, token).ConfigureAwait(false);

                    await response.AlbevanEnsureSuccessStatusCodeAsync().ConfigureAwait(false);
                }
                timeTrackHandler.Stop();
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                throw;
            }
        }

        /// <summary>
        /// Calls GetByteArrayAsync on the client directly, so neither Headers nor a per-call
        /// timeout is applied, only the defaults set in GetRequest. Failures are logged and an
        /// empty array is returned instead of an exception.
        /// </summary>
        public async Task<byte[]> DownloadDataAsync(string url)
        {
            var timeTrackHandler = WebWorkerAnalyticsHelper.CreateTimeEvent(url);

            try
            {
                timeTrackHandler.Start();

                byte[] result;
                using (var request = GetRequest(url))
                {
                    result = await request.GetByteArrayAsync(url).ConfigureAwait(false);
                }

                return result ?? new byte[0];
            }
            catch (Exception ex)
            {
                ProcessException(ex, url, timeTrackHandler);
                return new byte[0];

            }
        }

        /// <summary>
        /// Shared failure path for the senders, which rethrow after it returns.
        /// </summary>
        protected void ProcessException(Exception ex, string url, IAnalyticsTimeTrackEventHandler timeTrackHandler, string responseContent = null)
        {
            // A cancellation whose token reports a request is dropped: nothing is logged and the
            // timer is not stopped. Other OperationCanceledExceptions are logged like any other
            // failure.
            var canceledEx = ex as OperationCanceledException;
            if (canceledEx != null)
            {
                if (canceledEx.CancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
            // With a time event, the failure is logged against it before the timer is stopped.
            if (timeTrackHandler != null)
            {
                WebWorkerAnalyticsHelper.LogServiceCallException(timeTrackHandler, url, ex, responseContent);

                timeTrackHandler.Stop();
            }
            else
            {
                WebWorkerAnalyticsHelper.LogServiceCallException(url, ex, responseContent);
            }
        }

        /// <summary>
        /// Prepares the provider's client for one call: the full url becomes BaseAddress, and a
        /// User-Agent default and a JSON-only Accept list are set. Callers dispose the client when
        /// the call ends.
        /// </summary>
        protected static HttpClient GetRequest(string url)
        {
            var webRequest = _httpClientProvider.GetClient();
            webRequest.BaseAddress = new Uri(url);
            webRequest.DefaultRequestHeaders.Add("User-Agent", "ALBEVAN");
            webRequest.DefaultRequestHeaders.Accept.Clear();
            webRequest.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return webRequest;
        }

        protected virtual HttpRequestMessage GetRequestMessage(HttpClient client, string url, HttpMethod method, int timeout)
        {
            // The timeout is set on the client rather than the message, so it applies to the send
            // made with that client.
            client.Timeout = TimeSpan.FromMilliseconds(timeout);
            var requestMessage = new HttpRequestMessage(method, url);
            foreach (var header in new Dictionary<string, string>(Headers))
            {
                requestMessage.Headers.Add(header.Key, header.Value);
            }
            requestMessage.Headers.Add("User-Agent", "ALBEVAN");
            requestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return requestMessage;
        }

        protected virtual HttpRequestMessage GetRequestMessage<TContent>(HttpClient client, string url, HttpMethod method, int timeout, TContent content)
        {
            var requestMessage = GetRequestMessage(client, url, method, timeout);
            // A string is taken as ready JSON, so a value like {"a":1} is sent unchanged instead
            // of as a quoted string. Other content is serialized with JsonSerializerSettings,
            // where null means Json.NET's defaults, and null content becomes the text null.
            var json = content is string ? content as string : JsonConvert.SerializeObject(content, JsonSerializerSettings);
            requestMessage.Content = new StringContent(json, Encoding.UTF8, "application/json");
            return requestMessage;
        }

        /// <summary>
        /// Awaits AlbevanEnsureSuccessStatusCodeAsync, then deserializes straight from the response
        /// stream with a new JsonSerializer, so JsonSerializerSettings isn't used when reading.
        /// </summary>
        protected async Task<T> GetResult<T>(HttpResponseMessage response)
        {
            await response.AlbevanEnsureSuccessStatusCodeAsync();

            using (var stream = await response.Content.ReadAsStreamAsync())
            using (var streamReader = new StreamReader(stream))
            using (var jsonReader = new JsonTextReader(streamReader))
            {
                var serializer = new JsonSerializer();
                return serializer.Deserialize<T>(jsonReader);
            }
        }

        /// <summary>
        /// Nothing to release: each call disposes its own client and request message.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
