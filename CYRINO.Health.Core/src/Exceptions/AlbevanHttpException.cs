/*
 * Exception for a non-success HTTP response. It keeps the status code and the raw response body,
 * which is null when the response had no content.
 */
using System;
using System.Net;

namespace CYRINO.Health.Core.Exceptions
{
    public class AlbevanHttpException : Exception
    {

        public HttpStatusCode StatusCode { get; }

        public string ResponseContentString { get; }

        public AlbevanHttpException(string message, HttpStatusCode statusCode, string responseContentString) : base(message)
        {
            StatusCode = statusCode;
            ResponseContentString = responseContentString;
        }
    }
}
