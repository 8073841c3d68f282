/*
 * Wraps the program service's HTTP endpoints for the app. Each public method builds its URL
 * through ProgramAppSettings, applies the caller's ssoid to the shared WebWorker when the method
 * takes one, and issues exactly one GET, PUT or POST. It returns a ResponseWrapper that starts as
 * NetworkStatus.Success and holds the deserialized reply. Any exception thrown inside a method's
 * try block is caught, and the wrapper is swapped for the one ExceptionResponse builds from the
 * exception and the URL. Methods that take a CancellationToken pass it both to the worker call and
 * to ExceptionResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Programs.Services
{
    public class ProgramApiService : BaseApiService, IProgramApiService
    {
        /// <summary>
        /// Timeout argument for the user and program GETs; the writes and the mobile configuration
        /// read pass the literal 30000 instead, half of this value.
        /// </summary>
        private const int TimeOut = 60000;

        /// <summary>
        /// The worker is handed to BaseApiService, and every request below goes through the
        /// inherited WebWorker, so all methods of one instance share that worker and whatever has
        /// been set on it.
        /// </summary>
        public ProgramApiService(IWebWorker worker)
            : base(worker)
        {
        }

        /// <summary>
        /// Assigns a fresh JsonSerializerSettings with only DateTimeZoneHandling.Utc set, which
        /// makes Newtonsoft convert DateTime values to UTC when it reads and writes JSON.
        /// </summary>
        protected override void SetupWebWorkerDefaultHeaders(IWebWorker worker)
        {
            worker.JsonSerializerSettings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };
            // Both header values are read from AppSettings when this method runs, so the worker
            // keeps those values until the headers are set again.
            worker.Headers[DefaultAppVersionHeader] = AppSettings.AppVersion;
            worker.Headers[DefaultApiSubscriptionHeader] = AppSettings.ProgramApiKey;
        }

        /// <summary>
        /// Unlike the user-scoped reads, this one makes no SetSsoId call, and its URL takes no
        /// party or program identifiers.
        /// </summary>
        public async Task<ResponseWrapper<List<Program>>> GetAllPrograms(CancellationToken token)
        {
            var url = ProgramAppSettings.GetProgramListUrl();
            // Created as Success before the request, so a completed GET only has to fill Result;
            // on failure this whole object is replaced, not updated.
            var responseResult = new ResponseWrapper<List<Program>>(NetworkStatus.Success);

            try
            {
                responseResult.Result = await WebWorker.GetAsync<List<Program>>(url, TimeOut, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // ExceptionResponse receives the exception, the URL, false and the token; the
                // status it reports is decided there.
                responseResult = ExceptionResponse<List<Program>>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Takes no CancellationToken, so neither the GET nor ExceptionResponse gets one, and the
        /// request cannot be cancelled from this method.
        /// </summary>
        public async Task<ResponseWrapper<List<Program>>> GetAllProgramsWithUserStatusAsync(string ssoid, int partyId)
        {
            var url = ProgramAppSettings.GetProgramListWithPartyIdUrl(partyId);
            var responseResult = new ResponseWrapper<List<Program>>(NetworkStatus.Success);

            try
            {
                // Applied inside the try, so an exception from SetSsoId also becomes an error
                // response instead of escaping to the caller.
                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<List<Program>>(url, TimeOut).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Only the exception and URL are passed; the remaining ExceptionResponse
                // parameters take their defaults.
                responseResult = ExceptionResponse<List<Program>>(e, url);
            }

            return responseResult;
        }

        /// <summary>
        /// programId alone selects the program in the URL, and the user's ssoid is applied before
        /// the GET.
        /// </summary>
        public async Task<ResponseWrapper<Program>> GetProgramDetails(string ssoid, Guid programId, CancellationToken token)
        {
            var url = ProgramAppSettings.GetProgramSingleUrl(programId);
            var responseResult = new ResponseWrapper<Program>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<Program>(url, TimeOut, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<Program>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Returns a single UserProgramStatus selected by userProgramStatusId together with the
        /// program and party, whereas GetUserProgramStatusList returns a list for the program and
        /// party pair.
        /// </summary>
        public async Task<ResponseWrapper<UserProgramStatus>> GetUserProgramStatusDetails(string ssoid, Guid programId, int partyId, Guid userProgramStatusId, CancellationToken token)
        {
            var url = ProgramAppSettings.GetUserProgramStatusUrl(programId, partyId, userProgramStatusId);
            var responseResult = new ResponseWrapper<UserProgramStatus>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<UserProgramStatus>(url, TimeOut, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<UserProgramStatus>(e, url, false, token);
            }

            return responseResult;
        }

        public async Task<ResponseWrapper<List<UserProgramStatus>>> GetUserProgramStatusList(string ssoid, Guid programId, int partyId, CancellationToken token)
        {
            var url = ProgramAppSettings.GetUserProgramStatusListUrl(programId, partyId);
            var responseResult = new ResponseWrapper<List<UserProgramStatus>>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<List<UserProgramStatus>>(url, TimeOut, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<List<UserProgramStatus>>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Like GetAllProgramsWithUserStatusAsync, this read takes no token and calls
        /// ExceptionResponse with defaults on failure.
        /// </summary>
        public async Task<ResponseWrapper<List<UserProgramGoal>>> GetUserProgramGoals(string ssoid, Guid programId, int partyId, Guid userProgramStatusId)
        {
            var url = ProgramAppSettings.GetUserProgramGoalsUrl(programId, partyId, userProgramStatusId);
            var responseResult = new ResponseWrapper<List<UserProgramGoal>>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);

                responseResult.Result = await WebWorker.GetAsync<List<UserProgramGoal>>(url, TimeOut).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<List<UserProgramGoal>>(e, url);
            }

            return responseResult;
        }

        /// <summary>
        /// PUTs an empty object as the body and, once the worker returns, reports Success with no
        /// Result; nothing from the response is read here.
        /// </summary>
        public async Task<ResponseWrapper<object>> StartProgram(String ssoid, int partyId, Guid programId, Guid userProgramStatusId)
        {
            var url = ProgramAppSettings.StartProgramUrl(partyId, programId, userProgramStatusId);

            try
            {
                SetSsoId(WebWorker, ssoid);

                // Write calls pass 30000 as the timeout argument rather than TimeOut.
                await WebWorker.PutAsync(url, new object(), 30000).ConfigureAwait(false);

                // A new wrapper is returned on each path instead of one prepared before the try,
                // so success and failure build their own.
                return new ResponseWrapper<object>(NetworkStatus.Success);
            }
            catch (Exception e)
            {
                return ExceptionResponse<object>(e, url);
            }
        }

        /// <summary>
        /// Same flow as StartProgram against CompleteProgramUrl; there is no token, so this PUT
        /// cannot be cancelled from here.
        /// </summary>
        public async Task<ResponseWrapper<object>> CompleteProgram(String ssoid, int partyId, Guid programId, Guid userProgramStatusId)
        {
            var url = ProgramAppSettings.CompleteProgramUrl(partyId, programId, userProgramStatusId);

            try
            {
                SetSsoId(WebWorker, ssoid);

                await WebWorker.PutAsync(url, new object(), 30000).ConfigureAwait(false);

                return new ResponseWrapper<object>(NetworkStatus.Success);
            }
            catch (Exception e)
            {
                return ExceptionResponse<object>(e, url);
            }
        }

        /// <summary>
        /// POSTs the goal request as the body and stores the service's reply, deserialized as
        /// object, in Result.
        /// </summary>
        public async Task<ResponseWrapper<object>> AddUserProgramGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, UserProgramGoalRequest userProgramGoal, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.PostUserProgramGoalUrl(programId, partyId, userProgramStatusId);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, UserProgramGoalRequest>(url, userProgramGoal, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        public async Task<ResponseWrapper<object>> UpdateUserProgramGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, UserProgramGoalRequest userProgramGoal, CancellationToken token, int maxRetries = 1)
        {
            // Starts empty and is assigned inside the try, so if building the URL throws,
            // ExceptionResponse receives this still-empty url.
            var url = string.Empty;
            try
            {
                // UserProgramGoalId is nullable, and .Value throws InvalidOperationException when
                // it holds no value; a null userProgramGoal throws here too. Because this line
                // sits inside the try, either case becomes an error response instead of an
                // escaping exception.
                url = ProgramAppSettings.PutUserProgramGoalUrl(programId, partyId, userProgramStatusId, userProgramGoal.UserProgramGoalId.Value);

                SetSsoId(WebWorker, ssoid);

                // Unlike StartProgram, this PUT carries the goal request itself and the token;
                // success is reported without a Result.
                await WebWorker.PutAsync<UserProgramGoalRequest>(url, userProgramGoal, 30000, token).ConfigureAwait(false);

                return new ResponseWrapper<object>(NetworkStatus.Success);
            }
            catch (Exception e)
            {
                return ExceptionResponse<object>(e, url, false, token);
            }
        }

        /// <summary>
        /// The tracked outcome travels in the URL built from result, not in the body, which is an
        /// empty object; the reply is kept in Result.
        /// </summary>
        public async Task<ResponseWrapper<object>> TrackUserProgramGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid userProgramGoalId, String result, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.TrackUserProgramGoalUrl(programId, partyId, userProgramStatusId, userProgramGoalId, result);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, object>(url, new object(), 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Counterpart of AddUserProgramGoal for a session group: sessionGroupId joins the URL and
        /// a UserSessionGroupGoalRequest is the posted body.
        /// </summary>
        public async Task<ResponseWrapper<object>> AddUserSessionGroupGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionGroupId, UserSessionGroupGoalRequest userSessionGroupGoal, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.PostUserSessionGroupGoalUrl(programId, partyId, userProgramStatusId, sessionGroupId);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, UserSessionGroupGoalRequest>(url, userSessionGroupGoal, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Takes no token. The goal id to update comes from userSessionGroupGoalId rather than from
        /// the request object, so the request's contents play no part in building the URL.
        /// </summary>
        public async Task<ResponseWrapper<object>> UpdateUserSessionGroupGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionGroupId, Guid userSessionGroupGoalId, UserSessionGroupGoalRequest userSessionGroupGoal)
        {
            var url = ProgramAppSettings.PutUserSessionGroupGoalUrl(programId, partyId, userProgramStatusId, sessionGroupId, userSessionGroupGoalId);

            try
            {
                SetSsoId(WebWorker, ssoid);

                await WebWorker.PutAsync<UserSessionGroupGoalRequest>(url, userSessionGroupGoal, 30000).ConfigureAwait(false);

                return new ResponseWrapper<object>(NetworkStatus.Success);
            }
            catch (Exception e)
            {
                return ExceptionResponse<object>(e, url);
            }
        }

        /// <summary>
        /// Same pattern as TrackUserProgramGoal, with sessionContentId added to the URL alongside
        /// the goal id and result; the body is an empty object.
        /// </summary>
        public async Task<ResponseWrapper<object>> TrackUserSessionGroupGoal(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid userSessionGroupGoalId, Guid sessionContentId, String result, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.TrackUserSessionGroupGoalUrl(programId, partyId, userProgramStatusId, userSessionGroupGoalId, sessionContentId, result);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<object, object>(url, new object(), 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Starts a session content item by POSTing an empty object; whatever the service returns
        /// is kept in Result.
        /// </summary>
        public async Task<ResponseWrapper<object>> StartUserSessionContent(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionContentId, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.PostStartUserSessionContentUrl(programId, partyId, userProgramStatusId, sessionContentId);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
				responseResult.Result = await WebWorker.PostObjectAsync<object, object>(url, new object(), 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// The optional data argument is the body to post; every other argument only shapes the
        /// URL.
        /// </summary>
        public async Task<ResponseWrapper<object>> CompleteUserSessionContent(String ssoid, int partyId, Guid programId, Guid userProgramStatusId, Guid sessionContentId, CancellationToken token, object data = null)
        {
            var url = ProgramAppSettings.PostCompleteUserSessionContentUrl(programId, partyId, userProgramStatusId, sessionContentId);
            var responseResult = new ResponseWrapper<object>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
				// When data is null an empty object is posted in its place, so the request still
				// carries a body.
				responseResult.Result = await WebWorker.PostObjectAsync<object, object>(url, data ?? new object(), 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<object>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// measurementType and value are handed to the URL builder, while data is posted as given.
        /// Unlike CompleteUserSessionContent, a null data has no fallback here, and the reply is
        /// deserialized as UserMeasure.
        /// </summary>
        public async Task<ResponseWrapper<UserMeasure>> AddUserMeasurementAsync(String ssoid, int partyId, MeasurementType measurementType, decimal value, object data, CancellationToken token, int maxRetries = 1)
        {
            var url = ProgramAppSettings.PostSaveMeasurementValue(partyId, measurementType, value);
            var responseResult = new ResponseWrapper<UserMeasure>(NetworkStatus.Success);

            try
            {
                SetSsoId(WebWorker, ssoid);
                responseResult.Result = await WebWorker.PostObjectAsync<UserMeasure, object>(url, data, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                responseResult = ExceptionResponse<UserMeasure>(e, url, false, token);
            }

            return responseResult;
        }

        /// <summary>
        /// Uses the fully qualified ALBEVAN Program DTO because the unqualified Program elsewhere
        /// in this file resolves through CYRINO.ProgramService.Dto; no ssoid is applied to this
        /// read.
        /// </summary>
        public async Task<ResponseWrapper<List<ALBEVAN.MobileConfiguration.DTO.Program>>> GetMobileProgramsConfigurationAsync(CancellationToken token)
        {
            var url = ProgramAppSettings.GetMobileConfigurationUrl();
            var responseResult = new ResponseWrapper<List<ALBEVAN.MobileConfiguration.DTO.Program>>(NetworkStatus.Success);

            try
            {
				// Passes 30000 rather than TimeOut, unlike the other GETs in this class.
				responseResult.Result = await WebWorker.GetAsync<List<ALBEVAN.MobileConfiguration.DTO.Program>>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Failure handling matches the other token-aware reads: the prepared wrapper is
                // replaced by the one ExceptionResponse returns.
                responseResult = ExceptionResponse<List<ALBEVAN.MobileConfiguration.DTO.Program>>(e, url, false, token);
            }

            return responseResult;
        }
    }
}
