/*
 * HTTP client contract that exposes shared Headers and Newtonsoft JsonSerializerSettings as
 * properties. Typed methods take request objects and return response types, while the string
 * methods pass raw text. Most calls take a timeout, 30000 by default, and an optional
 * CancellationToken. The interface extends IDisposable, so the owner disposes the instance when
 * done.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IWebWorker : IDisposable
    {
        Dictionary<string, string> Headers { get; set; }

        JsonSerializerSettings JsonSerializerSettings { get; set; }

        /// <summary>
        /// Returns raw bytes, and unlike the other methods it takes no timeout or token.
        /// </summary>
        [Obsolete]
        Task<byte[]> DownloadDataAsync(string url);

        /// <summary>
        /// Takes a required CancellationToken and a shorter default timeout: 15000 here, against
        /// 30000 elsewhere.
        /// </summary>
        [Obsolete]
        Task<byte[]> PostStringAndDownloadDataAsync(string url, string postContent,
            CancellationToken cancellationToken, int timeout = 15000);

        Task<string> GetStringAsync(string url, int timeout = 30000, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// The new() constraint lets the response type be created through its parameterless
        /// constructor.
        /// </summary>
        Task<T> GetAsync<T>(string url, int timeout = 30000, CancellationToken token = default(CancellationToken)) 
            where T : new();

        Task<T> PostObjectAsync<T, TP>(string url, TP toPost, int timeout = 30000, 
            CancellationToken token = default(CancellationToken)) where T : new() where TP : class;

        Task<string> PostStringAsync(string url, string toPost, int timeout = 30000, 
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// PutAsync, PatchAsync and DeleteAsync here return no body.
        /// </summary>
        Task PutAsync<TRequest>(string url, TRequest content, int timeout = 30000,
            CancellationToken token = default(CancellationToken));

        Task PatchAsync<TRequest>(string url, TRequest content, int timeout = 30000,
            CancellationToken token = default(CancellationToken));
        Task DeleteAsync<TRequest>(string url, TRequest content, int timeout = 30000,
            CancellationToken token = default(CancellationToken));
        /// <summary>
        /// Shares its name with the PutAsync above; giving the second type argument selects this
        /// overload, which returns a TResponse.
        /// </summary>
        Task<TResponse> PutAsync<TRequest, TResponse>(string url, TRequest toPost, int timeout = 30000,
            CancellationToken token = default(CancellationToken))
            where TRequest : class
            where TResponse : new();
    }
}
