/*
 * Builds HTTP request messages itself when the QA services setting is Mock, and otherwise defers
 * to the base WebWorker. The mocked path sets the client timeout and copies every stored header
 * onto the request, swapping the subscription-key value for a key taken from AppSettings. It then
 * adds a fixed user agent and a JSON Accept header. The overload with a body reuses that path and
 * attaches the content serialized as UTF-8 JSON with the base's serializer settings.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    using QASettings = CYRINO.Health.Core.QASettings;

    public class WebWorkerMock : WebWorker
    {
        public WebWorkerMock() : base(null)
        {
        }

        protected override HttpRequestMessage GetRequestMessage(HttpClient client, string url, HttpMethod method, int timeout)
        {
            // The setting is read on each request, so switching it in QA settings affects the next
            // call without rebuilding this object.
            if (QASettings.Services == QASettings.ServicesType.Mock)
            {
                return MockedHttpRequestMessage(client, url, method, timeout);
            }

            return base.GetRequestMessage(client, url, method, timeout);
        }

        protected override HttpRequestMessage GetRequestMessage<T>(HttpClient client, string url, HttpMethod method, int timeout, T content)
        {
            if (QASettings.Services == QASettings.ServicesType.Mock)
            {
                return MockedHttpRequestMessage(client, url, method, timeout, content);
            }

            return base.GetRequestMessage(client, url, method, timeout, content);
        }

        private HttpRequestMessage MockedHttpRequestMessage(HttpClient client, string url, HttpMethod method, int timeout)
        {
            // The timeout is in milliseconds, so 30000 becomes a 30 second client timeout.
            client.Timeout = TimeSpan.FromMilliseconds(timeout);

            var request = new HttpRequestMessage(method, url);

            string subscriptionKey = null;
            // A value matching either listed program key maps to AppSettings.ProgramApiKey, and
            // any other value maps to AppSettings.MobileAzureKey. When the lookup is null,
            // subscriptionKey stays null and all headers are copied unchanged.
            if (Headers["ocp-apim-subscription-key"] != null)
            {
                switch (Headers["ocp-apim-subscription-key"])
                {
                    //Program api key (used for health assessment)
                    case "<PROGRAM_API_KEY>":
                    case "<PROGRAM_API_KEY_ALT>":
                        subscriptionKey = AppSettings.ProgramApiKey;
                        break;
                    default:
                        subscriptionKey = AppSettings.MobileAzureKey;
                        break;
                }
            }

            foreach (var kvp in Headers)
            {
                // The key name is matched case-insensitively here, so a header stored as
                // "Ocp-Apim-Subscription-Key" still gets the substituted value.
                request.Headers.Add(kvp.Key, subscriptionKey != null && string.Equals(kvp.Key, "ocp-apim-subscription-key", StringComparison.OrdinalIgnoreCase) ? subscriptionKey : kvp.Value);
            }

            request.Headers.Add("User-Agent", "ALBEVAN");
            request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            return request;
        }

        private HttpRequestMessage MockedHttpRequestMessage<T>(HttpClient client, string url, HttpMethod method, int timeout, T content)
        {
            // Builds the header-only request first, so requests with a body get the same headers
            // and timeout.
            var request = MockedHttpRequestMessage(client, url, method, timeout);

            var json = JsonConvert.SerializeObject(content, JsonSerializerSettings);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");

            return request;
        }
    }
}
