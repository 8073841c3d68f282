/*
 * Wraps each goal-service HTTP endpoint so that callers get a ResponseWrapper back instead of an
 * exception. Each method builds its URL from AppSettings.BaseGoalUrlAzure and the ids it is given.
 * Per-member calls first call SetSsoId on the shared WebWorker, then send the request through that
 * worker. Any exception is turned into a wrapper by the base class's ExceptionResponse. Read and
 * write methods start from a Success wrapper and change it only in their catch block.
 * StopTrackUserGoalAsync and DeleteUserGoalAsync instead return an HTTP status code as their
 * Result. GoalService calls the two goal-set methods to fill its local catalogue.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using CYRINO.GoalService.Dto.Request;
using CYRINO.GoalService.Dto.Response;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Services.Interfaces;
using System.Threading;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Goals.Services {
    /// <summary>
    ///     Goal API Service.
    /// </summary>
    public class GoalApiService : BaseApiService, IGoalApiService {
        /// <summary>
        /// ctor.
        /// </summary>
        public GoalApiService(IWebWorker webWorker) : base(webWorker) {
        }

        /// <summary>
        /// Get goal set list
        /// </summary>
        public async Task<ResponseWrapper<List<GoalSetResponse>>> GetGoalSetListAsync(CancellationToken token) {
            // The goal-set list is fetched without SetSsoId and without a partyId, unlike the
            // per-member calls below.
            var url = $"{AppSettings.BaseGoalUrlAzure}/goal/goalSet/3";
            // The wrapper starts as Success, so the normal path only has to fill Result, and the
            // status changes only in the catch.
            var responseResult = new ResponseWrapper<List<GoalSetResponse>>(NetworkStatus.Success);
            try {
                // ConfigureAwait(false) lets the rest of the method run off the caller's context;
                // nothing after the await depends on that context.
                responseResult.Result = await WebWorker.GetAsync<List<GoalSetResponse>>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                // Any exception, including a cancellation exception, replaces the whole wrapper
                // with the one from ExceptionResponse, so no partial Result survives.
                responseResult = ExceptionResponse<List<GoalSetResponse>>(e, url, false, token);
            }
            return responseResult;
        }

        /// <summary>
        /// Get goal set details
        /// </summary>
        public async Task<ResponseWrapper<GoalSetResponse>> GetGoalSetDetailsAsync(Guid goalSetId, CancellationToken token) {
            // The Guid is written in its default hyphenated form. GoalService starts one of these
            // calls per goal set in parallel and fails the whole load if any one of them fails.
            var url = $"{AppSettings.BaseGoalUrlAzure}/goal/goalSet/{goalSetId}";
            var responseResult = new ResponseWrapper<GoalSetResponse>(NetworkStatus.Success);
            try {
                responseResult.Result = await WebWorker.GetAsync<GoalSetResponse>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                responseResult = ExceptionResponse<GoalSetResponse>(e, url, false, token);
            }
            return responseResult;
        }

        /// <summary>
        /// Get user goal list
        /// </summary>
        public async Task<ResponseWrapper<List<UserGoalResponse>>> GetUserGoalListAsync(string ssoid, int partyId, CancellationToken token) {
            // From here on the calls are per member: partyId sits in the path, and the SSO id is
            // set on the worker just before each request.
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/targetSystem/3";
            var responseResult = new ResponseWrapper<List<UserGoalResponse>>(NetworkStatus.Success);
            try {
                // SetSsoId runs inside the try, so a failure while setting it is wrapped like a
                // failure of the request itself.
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.GetAsync<List<UserGoalResponse>>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                responseResult = ExceptionResponse<List<UserGoalResponse>>(e, url, false, token);
            }
            return responseResult;
        }

        /// <summary>
        /// Get user goal 
        /// </summary>
        public async Task<ResponseWrapper<UserGoalResponse>> GetUserGoalAsync(string ssoid, int partyId, Guid userGoalId, CancellationToken token) {
            // This URL is the same as the one in DeleteUserGoalAsync; only the HTTP verb tells
            // reading a goal apart from deleting it.
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/{userGoalId}";
            var responseResult = new ResponseWrapper<UserGoalResponse>(NetworkStatus.Success);
            try {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.GetAsync<UserGoalResponse>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                responseResult = ExceptionResponse<UserGoalResponse>(e, url, false, token);
            }
            return responseResult;
        }

        /// <summary>
        /// Creates user goal 
        /// </summary>
        public async Task<ResponseWrapper<object>> CreateUserGoalAsync(string ssoid, int partyId, UserGoalRequest data, CancellationToken token) {
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}";
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);
            try {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, UserGoalRequest>(url, data, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                // Only Status is copied from ExceptionResponse. Because the await threw before its
                // assignment, Result still holds the value from the initial wrapper, so callers
                // must check Status rather than Result.
                responseResult.Status = ExceptionResponse<object>(e, url, false, token).Status;
            }
            return responseResult;
        }

        /// <summary>
        ///     Starts tracking of user goal 
        /// </summary>
        public async Task<ResponseWrapper<object>> StartTrackUserGoalAsync(string ssoid, int partyId, Guid userGoalId, DateTimeOffset? date, CancellationToken token) {
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/starttracking/{userGoalId}";
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);
            try {
                SetSsoId(WebWorker, ssoid);
                // A null date is passed through unchanged as StartDate.
                var request = new UserGoalStartRequest {
                    StartDate = date,
                };
                responseResult.Result = await WebWorker.PostObjectAsync<object,object>(url, request, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                responseResult.Status = ExceptionResponse<object>(e, url, false, token).Status;
            }
            return responseResult;
        }

        /// <summary>
        /// Stops tracking of user goal 
        /// </summary>
        public async Task<ResponseWrapper<HttpStatusCode>> StopTrackUserGoalAsync(string ssoid, int partyId, Guid userGoalId, DateTimeOffset? date, CancellationToken token) {
            // Stopping uses PUT and reports an HTTP status code, while starting uses POST and
            // returns an object result.
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/stoptracking/{userGoalId}";
            try {
                var request = new UserGoalEndRequest {
                    EndDate = date
                };
                SetSsoId(WebWorker, ssoid);
                // The response body is ignored; only whether the call throws matters.
                await WebWorker.PutAsync(url, request, 30000, token).ConfigureAwait(false);
            }
            catch (AlbevanHttpException exception) {
                // This more specific catch comes before the general one, so a server error keeps
                // its real code: a 404, for example, gives Result = NotFound.
                var exceptionResponse = ExceptionResponse<HttpStatusCode>(exception, url, false, token);
                exceptionResponse.Result = exception.StatusCode;
                return exceptionResponse;

            }
            catch (Exception e) {
                var exceptionResponse = ExceptionResponse<HttpStatusCode>(e, url, false, token);
                // Failures without an HTTP status, such as network or serialization errors, get
                // HttpStatusCode.Unused, so callers can tell them apart from server replies.
                exceptionResponse.Result = HttpStatusCode.Unused;
                return exceptionResponse;
            }
            // Any successful call reports HttpStatusCode.OK, whatever 2xx code the server actually
            // sent.
            return new ResponseWrapper<HttpStatusCode>(NetworkStatus.Success, HttpStatusCode.OK);
        }

        /// <summary>
        /// Deletes user goal 
        /// </summary>
        public async Task<ResponseWrapper<HttpStatusCode>> DeleteUserGoalAsync(string ssoid, int partyId, Guid userGoalId, CancellationToken token) {
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/{userGoalId}";
            try {
                SetSsoId(WebWorker, ssoid);
                // An empty object is sent as the body, and CancellationToken.None is used, so
                // token does not cancel this request; token is passed only to ExceptionResponse.
                await WebWorker.DeleteAsync<object>(url, new object(), 30000, CancellationToken.None).ConfigureAwait(false);
            }
            catch (AlbevanHttpException exception) {
                var exceptionResponse = ExceptionResponse<HttpStatusCode>(exception, url, false, token);
                exceptionResponse.Result = exception.StatusCode;
                return exceptionResponse;
            }
            catch (Exception e) {
                var exceptionResponse = ExceptionResponse<HttpStatusCode>(e, url, false, token);
                exceptionResponse.Result = HttpStatusCode.Unused;
                return exceptionResponse;
            }
            return new ResponseWrapper<HttpStatusCode>(NetworkStatus.Success, HttpStatusCode.OK);
        }

        /// <summary>
        /// Adds tracking of user goal value
        /// </summary>
        public async Task<ResponseWrapper<object>> TrackUserGoalAsync(string ssoid, int partyId, UserGoalTrackingRequest data, CancellationToken token) {
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/track";
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);
            try {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, UserGoalTrackingRequest>(url, data, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                // As in CreateUserGoalAsync, only the failure status is kept, and Result stays as
                // it was in the initial wrapper.
                responseResult.Status = ExceptionResponse<object>(e, url, false, token).Status;
            }
            return responseResult;
        }
        
        /// <summary>
        ///     Gets tracking list of user goal 
        /// </summary>
        public async Task<ResponseWrapper<UserGoalResponse>> GetUserGoalTrackingHistoryAsync(string ssoid, int partyId, Guid userGoalId, DateTime startDate, DateTime endDate, CancellationToken token) {
            // The dates go out in the round-trip (ISO 8601) form, escaped, whatever the device culture.
            var url = $"{AppSettings.BaseGoalUrlAzure}/user/{partyId}/trackinghistory/{userGoalId}?startDate={Uri.EscapeDataString(startDate.ToString("o"))}&endDate={Uri.EscapeDataString(endDate.ToString("o"))}";
            var responseResult = new ResponseWrapper<UserGoalResponse>(NetworkStatus.Success);
            try {
                // As with the other member calls, the SSO id is set before the request.
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.GetAsync<UserGoalResponse>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e) {
                // The whole wrapper is replaced, as in the other read calls.
                responseResult = ExceptionResponse<UserGoalResponse>(e, url, false, token);
            }
            return responseResult;
        }
    }
}
