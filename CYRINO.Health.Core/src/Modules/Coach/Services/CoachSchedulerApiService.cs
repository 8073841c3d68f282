/*
 * Wraps the coach scheduler's HTTP endpoints for call slots, reservations, coaching consultation
 * status and member phone updates. Each public method gets its URL, and any request body, from
 * CoachSchedulerApiConfigurations. Where a method takes an ssoid, it hands it to the shared
 * WebWorker. It then issues the GET, PUT, POST or DELETE and wraps the result with
 * NetworkStatus.Success. Exceptions from the request are caught and returned as response wrappers
 * rather than thrown. The two slot reads share one private fetch and return ResponseWrapper; the
 * rest return SchedulerResponseWrapper through a private ExceptionResponse that can expose the
 * server's 400 or 404 error body.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Entity.Net.Edge;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Services;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;


namespace CYRINO.Health.Core.Modules.Coach.Services
{
    public class CoachSchedulerApiService : BaseApiService, ICoachSchedulerApiService
    {
        public const bool IsAnalyticEnabled = false;

        public CoachSchedulerApiService(IWebWorker webWorker) : base(webWorker)
        {

        }

        public async Task<ResponseWrapper<List<CoachCallSlot>>> GetCoachCallSlotsAsync(
            DateTimeOffset startDate,
            DateTimeOffset endDate)
        {
            var url = CoachSchedulerApiConfigurations.GetCoachCallSchedulerUrl(startDate, endDate);
            return await GetCoachCallSlotsAsync(url);
        }

        /// <summary>
        /// Same flow as the coach-call read; only the URL differs, so consultation slots come back
        /// as the same CoachCallSlot list.
        /// </summary>
        public async Task<ResponseWrapper<List<CoachCallSlot>>> GetConsultationCallSlotsAsync(
            DateTimeOffset startDate,
            DateTimeOffset endDate)
        {
            var url = CoachSchedulerApiConfigurations.GetConsultationSchedulerUrl(startDate, endDate);
            return await GetCoachCallSlotsAsync(url);
        }

        /// <summary>
        /// Shared fetch for both slot reads: a GET of the given URL, wrapped as Success. Failures
        /// go straight to the base class mapping with analytics off and no cancellation token, so
        /// these reads never get the bad-request parsing further down.
        /// </summary>
        private async Task<ResponseWrapper<List<CoachCallSlot>>> GetCoachCallSlotsAsync(string url)
        {
            try
            {
                var response = await WebWorker.GetAsync<List<CoachCallSlot>>(
                           url,
                           30000);
                return new ResponseWrapper<List<CoachCallSlot>>(
                    NetworkStatus.Success,
                    response);
            }
            catch (Exception e)
            {
                return base.ExceptionResponse<List<CoachCallSlot>>(e, url, false, CancellationToken.None);
            }
        }

        /// <summary>
        /// Reads the member's registrations between startDate and endDate; the token is passed
        /// through to GetAsync and to the error mapping.
        /// </summary>
        public async Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeeEventsAsync(
           string memberId, DateTime startDate, DateTime endDate, 
            string ssoid, CancellationToken token = default(CancellationToken))
        {
            // Set before the try so the catch always has a URL to report; if building the URL
            // throws, the error is reported with this empty string.
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations.GetAttendeeEventsUrl(memberId, startDate, endDate);
                // The ssoid is applied to the shared WebWorker before the request is issued, so it
                // is in place for this call; every ssoid-taking method below repeats this step.
                SetSsoId(WebWorker, ssoid);
                // ConfigureAwait(false) resumes without the captured synchronization context, so
                // code after the await must not rely on running on the calling thread.
                var response = await WebWorker.GetAsync<List<ReservationRegistrationResponse>>(
                        url,
                        30000,
                        token).ConfigureAwait(false);

                return new SchedulerResponseWrapper<List<ReservationRegistrationResponse>>(
                    NetworkStatus.Success,
                    response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<List<ReservationRegistrationResponse>>(e, url, false, token);
            }
        }

        /// <summary>
        /// Marks a registration completed by PUTting a Completed request, built from eventId and
        /// memberId, to the status URL for registrationId. No body is read back, so success simply
        /// yields true.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> SendReservationStatusCompleteAsync(
            string ssoid,
            string registrationId,
            string eventId, 
            string memberId,
            CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusUrl(CoachSchedulerReservationStatus.Completed, registrationId);
                var request = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusRequest(eventId, memberId, ReservationRegistrationRequest.Completed);

                SetSsoId(WebWorker, ssoid);
                await WebWorker.PutAsync<ReservationRegistrationRequest>(
                           url,
                           request,
                           15000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, true);
            }
            catch (Exception e)
            {
                // useBadRequest is set here and in the pending call only, so a 400 or 404 returns
                // the server's parsed error instead of a bare status.
                return ExceptionResponse<bool>(e, url, false, token, true);
            }
        }

        /// <summary>
        /// Creates a pending registration with a POST and returns the registration object the
        /// server sends back.
        /// </summary>
        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> SendReservationStatusPendingAsync(
           string ssoid,
           string memberId,
           string reservationId,
           CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusUrl(CoachSchedulerReservationStatus.Pending, reservationId);
                var request = CoachSchedulerApiConfigurations
                        .GetSendReservationStatusRequest(reservationId, memberId, 
                        ReservationRegistrationRequest.Pending);

                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.PostObjectAsync<ReservationRegistrationResponse, ReservationRegistrationRequest>(
                           url,
                           request,
                           15000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<ReservationRegistrationResponse>(NetworkStatus.Success, response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<ReservationRegistrationResponse>(e, url, false, token, true);
            }
        }

        /// <summary>
        /// Cancels by sending DELETE with an empty object as body to the Cancelled status URL for
        /// registrationId; the success wrapper is built with no value.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> SendReservationStatusCancelAsync(
            string ssoid, string registrationId, string memberId, CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusUrl(CoachSchedulerReservationStatus.Cancelled, registrationId);

                SetSsoId(WebWorker, ssoid);
                await WebWorker.DeleteAsync<object>(
                           url,
                           new object(),
                           15000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success);
            }
            catch (Exception e)
            {
                return ExceptionResponse<bool>(e, url, false, token);
            }
        }

        /// <summary>
        /// Fetches one registration by its id.
        /// </summary>
        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> GetReservationStatusAsync(
           string ssoid,
           string registrationId,
           CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations.GetReservationStatusUrl(registrationId);

                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.GetAsync<ReservationRegistrationResponse>(
                           url,
                           15000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<ReservationRegistrationResponse>(NetworkStatus.Success, response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<ReservationRegistrationResponse>(e, url, false, token);
            }
        }

        /// <summary>
        /// PUTs a status request built for registrationId and memberId and returns the registration
        /// the server sends back.
        /// </summary>
        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> UpdateReservationAsync(
            string ssoid,
            string registrationId, 
            string memberId, 
            CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusUrl(CoachSchedulerReservationStatus.Cancelled, registrationId);
                var request = CoachSchedulerApiConfigurations
                    .GetSendReservationStatusRequest(registrationId, memberId, ReservationRegistrationRequest.Completed);

                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.PutAsync<ReservationRegistrationRequest, ReservationRegistrationResponse>(
                           url,
                           request,
                           30000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<ReservationRegistrationResponse>(NetworkStatus.Success, response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<ReservationRegistrationResponse>(e, url, false, token);
            }
        }
        /// <summary>
        /// Reads a single bool from the completed-consultation URL, with the ssoid applied, and
        /// returns it as the wrapper value.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> HasCompletedCoachingConsultationAsync(
           string ssoid,
           CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations.GetCompletedCoachingConsultationUrl();
                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.GetAsync<bool>(url, 15000, token).ConfigureAwait(false);

                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<bool>(e, url, false, token);
            }
        }

        /// <summary>
        /// Sends phoneNumber in a MemberPhoneUpdateRequest via PUT; the bool the server returns
        /// becomes the wrapper value.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> UpdatePhoneNumberAsync(
            string ssoid,
            string phoneNumber, 
            CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations.GetUpdatePhoneNumberUrl();
                var request = CoachSchedulerApiConfigurations.GetMemberPhoneNumberRequest(phoneNumber);
                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.PutAsync<MemberPhoneUpdateRequest, bool>(
                           url,
                           request,
                           15000,
                           token).ConfigureAwait(false);

                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<bool>(e, url, false, token);
            }
        }

        /// <summary>
        /// Lists the registrations attached to eventId.
        /// </summary>
        public async Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeesOfEventAsync(
            string eventId, string ssoid, CancellationToken token = default(CancellationToken))
        {
            var url = string.Empty;
            try
            {
                url = CoachSchedulerApiConfigurations.GetAttendeesOfEventUrl(eventId);
                SetSsoId(WebWorker, ssoid);
                var response = await WebWorker.GetAsync<List<ReservationRegistrationResponse>>(
                           url,
                           30000).ConfigureAwait(false);

                return new SchedulerResponseWrapper<List<ReservationRegistrationResponse>>(
                    NetworkStatus.Success,
                    response);
            }
            catch (Exception e)
            {
                return ExceptionResponse<List<ReservationRegistrationResponse>>(e, url, false, token);
            }
        }

        /// <summary>
        /// Maps a caught exception to a SchedulerResponseWrapper. By default it keeps only the
        /// Status from the base class mapping. With useBadRequest set, an AlbevanHttpException
        /// carrying 400 or 404 is instead returned as a Success wrapper holding the status code and
        /// the parsed EdgeBadRequest body. Example: a pending request rejected with 400 and a JSON
        /// error body yields Status Success, HttpStatus BadRequest and BadRequestMessage filled,
        /// while a 500 yields whatever status the base mapping picks.
        /// </summary>
        private SchedulerResponseWrapper<T> ExceptionResponse<T>(
            Exception exception, string url, bool trackAnalytics = true, 
            CancellationToken token = default(CancellationToken), bool useBadRequest = false) where T : new()
        {
            // Other exception types, and callers that leave useBadRequest off, skip straight to
            // the final base mapping.
            if (useBadRequest && exception is AlbevanHttpException albevanHttpException)
            {
                if (albevanHttpException.StatusCode == HttpStatusCode.BadRequest
                    || albevanHttpException.StatusCode == HttpStatusCode.NotFound)
                {
                    try
                    {
                        // Parsed with the WebWorker's serializer settings, so the error body is
                        // read by the same rules as normal responses.
                        var badRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<EdgeBadRequest>(
                             albevanHttpException.ResponseContentString,
                             WebWorker.JsonSerializerSettings);
                        // Status is Success even though the call failed, so callers must check
                        // HttpStatus or BadRequestMessage to notice the rejection.
                        return new SchedulerResponseWrapper<T>(NetworkStatus.Success)
                        {
                            HttpStatus = albevanHttpException.StatusCode, BadRequestMessage = badRequest
                        };
                    }
                    catch(Exception ex) 
                    {
                        // A body that does not parse as EdgeBadRequest is logged and dropped, and
                        // control falls through to the plain status mapping.
                        Logger.Error(ex.TraceMessage());
                    } 
                }
                // Reached for codes other than 400 and 404, or after a failed parse; only the base
                // Status is kept, and any value the base wrapper held is discarded.
                return new SchedulerResponseWrapper<T>(base.ExceptionResponse<T>(exception, url, trackAnalytics, token).Status);
            }
            return new SchedulerResponseWrapper<T>(base.ExceptionResponse<T>(exception, url, trackAnalytics, token).Status);
        }
    }
}
