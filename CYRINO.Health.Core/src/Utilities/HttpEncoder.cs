/*
 * Implements IUrlEncoder with WebUtility.UrlEncode, which turns spaces into '+'.
 */
using CYRINO.Health.Core.Services.Interfaces;


namespace CYRINO.Health.Core.Utilities
{
    using System.Net;

    public class HttpEncoder : IUrlEncoder
    {
        public string Encode(string url)
        {
            return WebUtility.UrlEncode(url);
        }
    }
}
