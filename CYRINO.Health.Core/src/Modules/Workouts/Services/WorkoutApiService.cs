/*
 * HTTP client for workout, exercise, assessment and result endpoints, built on BaseApiService and
 * a shared IWebWorker. Each method builds its URL through WorkoutAppSettings and applies the ssoid
 * with SetSsoId when one is required. It then returns a ResponseWrapper that starts as Success. An
 * exception is turned into a wrapper by ExceptionResponse instead of propagating. Typed GETs go
 * through GetObject, which deserializes into T; raw string GETs and POSTs call the worker
 * directly, each passing a timeout of 30000 and the caller's cancellation token.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public class WorkoutApiService : BaseApiService, IWorkoutApiService
    {

        public WorkoutApiService(IWebWorker webWorker) : base(webWorker)
        {
        }

        /// <summary>
        /// Newtonsoft's Utc handling converts dates to UTC when serializing and deserializing; the
        /// version and subscription key headers go on the worker for its requests.
        /// </summary>
        protected override void SetupWebWorkerDefaultHeaders(IWebWorker worker)
        {
            worker.JsonSerializerSettings = new JsonSerializerSettings() { DateTimeZoneHandling = DateTimeZoneHandling.Utc };
            worker.Headers[DefaultAppVersionHeader] = AppSettings.AppVersion;
            worker.Headers[DefaultApiSubscriptionHeader] = AppSettings.TrainingAPIKey;
        }

        /// <summary>
        ///  Only needed for "Build your workout"
        /// </summary>
        /// <param name="ssoid"></param>
        /// <param name="workoutId"></param>
        /// <param name="token"></param>
        public async Task<ResponseWrapper<Workout>> GetWorkoutAsync(string ssoid, int workoutId, CancellationToken token)
        {
            // The ssoid is passed to GetObject, so it is applied before the request.
            var url = WorkoutAppSettings.GetWorkoutUrl(workoutId);

            return await GetObject<Workout>(url, token, ssoid);
        }

        /// <summary>
        ///  Quick Start workouts
        /// </summary>
        /// <param name="token"></param>
        public async Task<ResponseWrapper<List<Workout>>> GetWorkoutsAsync(CancellationToken token)
        {
            // No ssoid argument, so GetObject skips SetSsoId for this call.
            var url = WorkoutAppSettings.GetWorkoutsUrl();

            return await GetObject<List<Workout>>(url, token);
        }


        /// <summary>
        /// Zoned workouts
        /// </summary>
        /// <returns>The zoned workouts async.</returns>
        public async Task<ResponseWrapper<List<ZoneWorkout>>> GetZonedWorkoutsAsync(CancellationToken token)
        {
            // Same path as GetWorkoutsAsync, deserialized as a list of ZoneWorkout.
            var url = WorkoutAppSettings.GetZonedWorkoutsUrl();

            return await GetObject<List<ZoneWorkout>>(url, token);
        }

		/// <summary>
		/// Gets the zone workout details async.
		/// </summary>
		/// <returns>The zone workout details async.</returns>
		/// <param name="ssoid">Ssoid.</param>
		/// <param name="zoneWorkoutId">Zone workout identifier.</param>
		/// <param name="token">Token.</param>
		public async Task<ResponseWrapper<List<ZoneWorkoutTemplate>>> GetZoneWorkoutDetailsAsync(string ssoid, int zoneWorkoutId, CancellationToken token)
        {
			var url = WorkoutAppSettings.GetZoneWorkoutDetailsUrl(zoneWorkoutId);
            
			// The server's list of templates for the one id is returned as-is.
			return await GetObject<List<ZoneWorkoutTemplate>>(url, token, ssoid);
		}

		/// <summary>
		/// Gets the exercise async.
		/// </summary>
		/// <returns>The exercise async.</returns>
		/// <param name="exerciseId">Exercise identifier.</param>
		public async Task<ResponseWrapper<Exercise>> GetExerciseAsync(int exerciseId, CancellationToken token)
		{
			var url = WorkoutAppSettings.GetExerciseUrl(exerciseId);

			// Exercise lookups send no ssoid.
			return await GetObject<Exercise>(url, token);
		}

		/// <summary>
		/// Gets all exercises async.
		/// </summary>
		/// <returns>The all exercises async.</returns>
		public async Task<ResponseWrapper<List<Exercise>>> GetAllExercisesAsync(CancellationToken token)
		{
			var url = WorkoutAppSettings.GetAllExercisesUrl();

			return await GetObject<List<Exercise>>(url, token);
		}

		/// <summary>
		/// Gets the zone user workouts async.
		/// </summary>
		/// <returns>The zone user workouts async.</returns>
		/// <param name="partyId">Party identifier.</param>
		/// <param name="date">Date.</param>
		/// <param name="ssoid">Ssoid.</param>
		public async Task<ResponseWrapper<List<ZoneWorkout>>> GetZoneUserWorkoutsAsync(int partyId, DateTime date, string ssoid, CancellationToken token)
		{
			// The ssoid goes into the URL builder here, not through SetSsoId.
			var url = WorkoutAppSettings.GetZoneUserWorkoutsUrl(partyId, date, ssoid);

			return await GetObject<List<ZoneWorkout>>(url, token);
		}

        /// <summary>
        /// Gets the assessments async.
        /// </summary>
        /// <returns>The assessments async.</returns>
        /// <param name="partyId">Party identifier.</param>
        /// <param name="ssoid">Ssoid.</param>
        public async Task<ResponseWrapper<List<MetabolicProfile>>> GetAssessmentsAsync(string partyId, string ssoid, CancellationToken token)
        {
            var url = WorkoutAppSettings.GetAssessmentsUrl(partyId, ssoid);

            // The ssoid is used both for building the URL and through SetSsoId inside GetObject.
            return await GetObject<List<MetabolicProfile>>(url, token, ssoid);
        }

        /// <summary>
        /// Downloads the workout results async.
        /// </summary>
        /// <returns>The workout results async.</returns>
        /// <param name="partyId">Party identifier.</param>
        /// <param name="ssoid">Ssoid.</param>
        public async Task<ResponseWrapper<List<WorkoutResults>>> DownloadWorkoutResultsAsync(int partyId, string ssoid, CancellationToken token)
        {
            var url = WorkoutAppSettings.DownloadWorkoutResultsUrl(partyId);
            // Called outside any try block, so an exception from SetSsoId propagates instead of
            // becoming an error wrapper.
            SetSsoId(WebWorker, ssoid);

            return await GetObject<List<WorkoutResults>>(url, token);
        }

        /// <summary>
        /// Downloads the workout activity async.
        /// </summary>
        /// <returns>The workout activity async.</returns>
        /// <param name="partyId">Party identifier.</param>
        /// <param name="ssoid">Ssoid.</param>
        /// <param name="resultKey">Result Key.</param>
        public async Task<ResponseWrapper<string>> DownloadWorkoutActivityAsync(string resultKey, int partyId, string ssoid, CancellationToken token)
        {
            var url = WorkoutAppSettings.DownloadWorkoutActivityUrl(partyId, resultKey);
            var responseResult = new ResponseWrapper<string>(NetworkStatus.Success);
            try
            {
                SetSsoId(WebWorker, ssoid);

                // Returns the body as a raw string without deserializing it.
                responseResult.Result = await WebWorker.GetStringAsync(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Replaces the Success wrapper; its status and contents come from
                // ExceptionResponse.
                responseResult = ExceptionResponse<string>(ex, url, false, token);
            }
            return responseResult;
        }

        /// <summary>
        /// Uploads the workout results async.
        /// </summary>
        /// <returns>The workout results async.</returns>
        /// <param name="resultJson">Result json.</param>
        /// <param name="partyId">Party identifier.</param>
        /// <param name="ssoid">Ssoid.</param>
        public async Task<ResponseWrapper<string>> UploadWorkoutResultsAsync(string resultJson, int partyId, string ssoid, CancellationToken token)
        {
            var url = WorkoutAppSettings.UploadWorkoutResultsUrl(partyId);
            var responseResult = new ResponseWrapper<string>(NetworkStatus.Success);
            try
            {
                SetSsoId(WebWorker, ssoid);

                // The JSON body is posted as given, and Result holds the server's string reply.
                responseResult.Result = await WebWorker.PostStringAsync(url, resultJson, 30000, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                responseResult = ExceptionResponse<string>(ex, url, false, token);
            }
            return responseResult;
        }

        public async Task<ResponseWrapper<bool>> UpdateWorkoutResultAsync(string resultKey, string commentsJson, int partyId, string ssoid, CancellationToken token)
        {
            var url = WorkoutAppSettings.UpdateWorkoutResultUrl(partyId, resultKey);
            var responseResult = new ResponseWrapper<bool>(NetworkStatus.Success);
            try
            {
                SetSsoId(WebWorker, ssoid);

                // The reply body is discarded, and Result becomes true only when the post finishes
                // without an exception.
                await WebWorker.PostStringAsync(url, commentsJson, 30000, token).ConfigureAwait(false);

                responseResult.Result = true;
            }
            catch (Exception ex)
            {
                responseResult = ExceptionResponse<bool>(ex, url, false, token);
            }
            return responseResult;
        }

        public async Task<ResponseWrapper<Object>> UploadWorkoutResultValrerixAsync(int partyId, string resultJson, string workoutId, string ssoId, CancellationToken token)
        {
            var url = WorkoutAppSettings.UploadWorkoutResultValrerixUrl(partyId, workoutId);
            var response = new ResponseWrapper<Object>(NetworkStatus.Success);
            try
            {
                SetSsoId(WebWorker, ssoId);

                // The string reply is stored in a wrapper typed as Object.
                response.Result = await WebWorker.PostStringAsync(url, resultJson, 30000, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                response = ExceptionResponse<Object>(ex, url, false, token);
            }

            return response;
        }


        /// <summary>
        /// Sends the web worker request.
        /// </summary>
        /// <returns>The web worker request.</returns>
        /// <param name="url">URL.</param>
        /// <typeparam name="T"></typeparam>
        private async Task<ResponseWrapper<T>> GetObject<T>(string url, CancellationToken token, string ssoid = null) where T : new()
        {
            // T must have a parameterless constructor. The wrapper is Success unless the catch
            // below replaces it.
            ResponseWrapper<T> responseResult = new ResponseWrapper<T>(NetworkStatus.Success);

            try
            {
                if (ssoid != null)
                {
                    SetSsoId(WebWorker, ssoid);
                }
                // ConfigureAwait(false) lets the continuation run without returning to the
                // captured synchronization context.
                responseResult.Result = await WebWorker.GetAsync<T>(url, 30000, token).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                responseResult = ExceptionResponse<T>(ex, url, false, token);
            }

            return responseResult;
        }
    }
}
