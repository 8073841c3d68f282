/*
 * Checks an HTTP response and, on failure, throws AlbevanHttpException carrying the status and
 * body. Outside Prod, a QA mock network status preempts every response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;

namespace CYRINO.Health.Core.Extensions
{
    public static class HttpResponseMessageExt
    {
        public static async Task AlbevanEnsureSuccessStatusCodeAsync(this HttpResponseMessage response)
        {
            // The mock check comes first, so when a mock is set outside Prod even a successful
            // response throws MockEnabledException.
            if (AppSettings.AppConfiguration != Configurations.Prod
                && QASettings.MockNetworkStatus != null)
            {
                throw new MockEnabledException(QASettings.MockNetworkStatus.Value);
            }

            if (response.IsSuccessStatusCode)
                return;

            string content = null;
            if (response.Content != null)
                content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            var e = new AlbevanHttpException(
                $"HttpException - ({((int) response.StatusCode)}) {response.StatusCode}", response.StatusCode,
                content);
            // The body is read before the response is disposed, so the response must not be used
            // after this throws.
            response.Dispose();
            throw e;
        }
    }
}
