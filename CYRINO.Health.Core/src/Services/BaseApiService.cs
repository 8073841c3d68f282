/*
 * Base for API services. The constructor stamps the app version and subscription key headers onto
 * the shared web worker, and SetSsoId adds the session header under a name subclasses can
 * override. ExceptionResponse turns a failed request's exception into a ResponseWrapper whose
 * NetworkStatus callers can branch on, and reports the exception to analytics unless told not to.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Services
{
    public abstract class BaseApiService
    {
        public const string DefaultApiSubscriptionHeader = "ocp-apim-subscription-key";
        protected const string DefaultAppVersionHeader = "X-CybeTixMobile-APP";
        protected const string DefaultSsoTokenHeader = "X-ALBEVAN-SSOID";

        /// <summary>
        /// Overriding this changes the header name that SetSsoId writes under.
        /// </summary>
        protected virtual string SsoTokenHeader => DefaultSsoTokenHeader;
        protected IWebWorker WebWorker { get; }

        protected BaseApiService(IWebWorker webWorker)
        {
            this.WebWorker = webWorker;
            // This runs a virtual method from the base constructor, so an override executes before
            // the derived constructor body and can't rely on fields that body sets.
            Init(webWorker);
        }

        private void Init(IWebWorker worker)
        {
            SetupWebWorkerDefaultHeaders(worker);
        }

        protected virtual void SetupWebWorkerDefaultHeaders(IWebWorker worker)
        {
            worker.Headers[DefaultAppVersionHeader] = AppSettings.AppVersion;
            worker.Headers[DefaultApiSubscriptionHeader] = AppSettings.MobileAzureKey;
        }

        /// <summary>
        /// Checks run in order: a mock exception returns its preset status at once, with no
        /// analytics; then a WebException, directly or as the inner exception; then
        /// AlbevanHttpException status codes; then the host-resolution message; then the exception
        /// type. Status stays Undefined where no branch sets it, such as a WebException whose
        /// message matches neither test.
        /// </summary>
        protected virtual ResponseWrapper<T> ExceptionResponse<T>(Exception exception, string url, bool trackAnalytics = true, CancellationToken token = default(CancellationToken))
        {
            if (exception is MockEnabledException mockException)
            {
                return new ResponseWrapper<T>(mockException.MockNetworkStatus);
            }

            var response = new ResponseWrapper<T>(NetworkStatus.Undefined);
            if (TryGetWebException(exception, out var webException))
            {
                // Either the status or the lowercased message text counts, so a name resolution
                // failure reported only in the message still maps to NotReachable.
                if (webException.Status == WebExceptionStatus.NameResolutionFailure || webException.Message.ToLower().Contains("nameresolutionfailure"))
                {
                    response.Status = NetworkStatus.NotReachable;
                }
                else if (webException.Message.ToLower().Contains("(500) internal server error") || webException.Message.ToLower().Contains("service unavailable"))
                {
                    response.Status = NetworkStatus.ServiceUnavailable;
                    if (trackAnalytics)
                        AnalyticsEx.TrackException(webException, false, url);
                }
            }
            else if (exception is AlbevanHttpException albevanHttpException)
            {
                // 401 maps to Unauthorized, 404 to NotFound404, and any other code to
                // ServiceUnavailable.
                switch (albevanHttpException.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        response.Status = NetworkStatus.Unauthorized;
                        break;
                    case HttpStatusCode.NotFound:
                        response.Status = NetworkStatus.NotFound404;
                        break;
                    default:
                        response.Status = NetworkStatus.ServiceUnavailable;   
                        break;
                }
            }
            else if (exception.Message.Contains("Unable to resolve host"))
            {
                response.Status = NetworkStatus.NotReachable;
            }
            else
            {
                switch (exception)
                {
                    case TaskCanceledException taskCanceledException:
                        // The cancellation is treated as the caller's only if either token was
                        // cancelled and it is no timeout (which carries a TimeoutException);
                        // otherwise it is reported as the service being unavailable.
                        response.Status = !(taskCanceledException.InnerException is TimeoutException) && (taskCanceledException.CancellationToken.IsCancellationRequested || token.IsCancellationRequested) ? 
                            NetworkStatus.RequestCanceled : NetworkStatus.ServiceUnavailable;
                        break;
                    // TaskCanceledException derives from OperationCanceledException, so its case
                    // has to stay above this one. Here only the caller's token decides: cancelled
                    // gives ClientCanceled, otherwise ServerCanceled.
                    case OperationCanceledException _:
                        response.Status = token.IsCancellationRequested ? NetworkStatus.ClientCanceled : NetworkStatus.ServerCanceled;
                        break;
                    case InternalServerException _:
                        response.Status = NetworkStatus.ServiceUnavailable;
                        break;
                    case ExpiredSSOSessionException _:
                        response.Status = NetworkStatus.Unauthorized;
                        break;
                    // Only an HttpRequestException whose message contains 401 lands here; others
                    // fall to the default and stay Undefined.
                    case HttpRequestException _ when exception.Message.Contains("401"):
                        response.Status = NetworkStatus.Unauthorized;
                        break;
                    case JsonSerializationException _:
                        response.Status = NetworkStatus.SerializationError;
                        AnalyticsEx.TrackException(exception, true, "Unable to deserialize object. Server side unexpected changes.");
                        Logger.Error("Unable to deserialize object. Server side unexpected changes.");
                        break;
                    default:
                        response.Status = NetworkStatus.Undefined;
                        break;
                }
            }

            // Every path except the mock one reaches this, so the exception is tracked whenever
            // trackAnalytics is true.
            if (trackAnalytics)
            {
                AnalyticsEx.TrackException(exception, false, url);
            }
            
            return response;
        }

        protected virtual void SetSsoId(IWebWorker worker, string ssoId)
        {
            worker.Headers[SsoTokenHeader] = ssoId;
        }

        /// <summary>
        /// Looks one level deep only: the exception itself, then its InnerException. A WebException
        /// nested further is not found, and a null exception gives false.
        /// </summary>
        private static bool TryGetWebException(Exception exception, out WebException webEx)
        {
            webEx = exception as WebException;
            if (webEx == null)
            {
                if (exception?.InnerException != null)
                {
                    webEx = exception.InnerException as WebException;
                }
            }
            return webEx != null;
        }
    
    }
}
