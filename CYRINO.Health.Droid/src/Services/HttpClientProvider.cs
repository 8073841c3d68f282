/*
 * Builds a new HttpClient on every call, backed by the Android native handler, which decompresses
 * gzip and deflate responses automatically.
 */
namespace CYRINO.Health.Droid.Services
{
    using System.Net;
    using System.Net.Http;
    using Core.Services.Interfaces;
    using Xamarin.Android.Net;

    public class HttpClientProvider : IHttpClientProvider
    {
        public HttpClient GetClient()
        {
            var clientHandler = new AndroidClientHandler
            {
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip
            };
            return new HttpClient(clientHandler);
        }
    }
}
