/*
 * Hands callers an HttpClient instance so they do not construct their own.
 */
using System.Net.Http;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IHttpClientProvider
    {
        HttpClient GetClient();
    }
}
