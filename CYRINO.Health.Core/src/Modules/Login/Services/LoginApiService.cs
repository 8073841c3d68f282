/*
 * Sends login, coaching-status and member-profile requests to a remote web API through the
 * WebWorker inherited from BaseApiService. Each method builds its URL from
 * AppSettings.MobileAzureApiUrl, sends the request with a 30000 timeout argument and the caller's
 * cancellation token, and returns a ResponseWrapper. A thrown exception is turned into a wrapper
 * by ExceptionResponse rather than passed on to the caller. The two GET methods set headers on the
 * worker first, and those headers remain set on it after the call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Api;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public class LoginApiService : BaseApiService, ILoginApiService
    {
        public LoginApiService(IWebWorker webWorker) : base(webWorker)
        {

        }

        public async Task<ResponseWrapper<LoginResponse>> LoginAsync(string username, string password, CancellationToken token)
        {
            // Only the login URL carries the subscription key, in its query string.
            string url = AppSettings.MobileAzureApiUrl + $"/auth/login?subscription-key={AppSettings.TrainingAPIKey}";
            try
            {
                AzureLoginRequest azureLoginRequest = new AzureLoginRequest
                {
                    UserId = username,
                    Password = password
                };
                LoginResponse loginResponse = await WebWorker.PostObjectAsync<LoginResponse, AzureLoginRequest>(url, azureLoginRequest, 30000, token).ConfigureAwait(false);

                return new ResponseWrapper<LoginResponse>(NetworkStatus.Success, loginResponse);
            }
            catch (Exception e)
            {
                // Login passes true as the third ExceptionResponse argument, and the GET methods
                // pass false.
                return ExceptionResponse<LoginResponse>(e, url, true, token);
            }
        }

        public async Task<ResponseWrapper<CoachingStatus>> GetCoachingStatusInfo(string ssoid, CancellationToken token)
        {
            string url = $"{AppSettings.MobileAzureApiUrl}/coach/coaching/coachingstatusinfo";
            // The wrapper starts as Success with no result, and it is only replaced when an
            // exception is caught.
            var responseResult = new ResponseWrapper<CoachingStatus>(NetworkStatus.Success);
            try
            {
                // The ssoid is set on the worker before the GET so that this request carries it.
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.GetAsync<CoachingStatus>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<CoachingStatus>(e, url, false, token);
            }

            return responseResult;
        }

        public virtual async Task<ResponseWrapper<Member>> GetMemberProfile(string ssoid, string profileToken, CancellationToken token)
        {
            string url = $"{AppSettings.MobileAzureApiUrl}/user-profile/api";
            var responseResult = new ResponseWrapper<Member>(NetworkStatus.Success);
            try
            {
                // A null or empty token removes the header, so a token left from an earlier call
                // on the same worker is not sent again.
                if (!string.IsNullOrEmpty(profileToken))
                {
                    WebWorker.Headers["X-ALBEVAN-PROFILE"] = profileToken;
                }
                else
                {
                    WebWorker.Headers.Remove("X-ALBEVAN-PROFILE");
                }

                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<Member>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<Member>(e, url, false, token);
            }

            return responseResult;
        }
    }
}
