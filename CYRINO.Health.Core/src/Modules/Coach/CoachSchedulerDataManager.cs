/*
 * Wraps the coach scheduling API for the signed-in member, so callers never pass their own
 * identity. Each method reads the current member from the membership service, takes the SsoId and,
 * where needed, the MembershipId, and hands them with the caller's arguments to the matching API
 * call. The API's wrapped response is returned unchanged. A consultation booking moves through
 * separate calls: one sends a pending reservation for an event, one completes it and one cancels
 * it, each by booking id. Reading or changing a booking and listing events or attendees go the
 * same way. No state is kept besides the two injected services.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Coach.Services.Entities;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Coach
{
    /// <summary>
    /// Holds no cached data, so each call reflects whoever is the current member at that moment; a
    /// member switch between calls changes the ids sent.
    /// </summary>
    public class CoachSchedulerDataManager : ICoachSchedulerDataManager
    {
        private readonly ICoachSchedulerApiService _apiService;
        private readonly IMembershipService _membershipService;

        public CoachSchedulerDataManager(ICoachSchedulerApiService apiService,
            IMembershipService membershipService)
        {
            this._apiService = apiService;
            this._membershipService = membershipService;
        }

        /// <summary>
        /// Virtual, unlike the other members, so a subclass can replace how consultation completion
        /// is checked.
        /// </summary>
        public virtual async Task<SchedulerResponseWrapper<bool>> HasCompletedCoachingConsultationAsync(CancellationToken token = default(CancellationToken))
        {
            string userId = _membershipService.CurrentMember.LocalState.SsoId;
            
            return await _apiService.HasCompletedCoachingConsultationAsync(userId, token);
        }

        /// <summary>
        /// The only call that sends no member ids and takes no cancellation token; the date range
        /// is passed straight through to the API.
        /// </summary>
        public async Task<ResponseWrapper<List<CoachCallSlot>>> GetCoachConsultationsAsync(DateTimeOffset startDate, DateTimeOffset endDate)
        {
            return await _apiService.GetConsultationCallSlotsAsync(startDate, endDate);
        }

        public async Task<SchedulerResponseWrapper<bool>> UpdatePhoneNumberAsync(string phoneNumber, CancellationToken token = default(CancellationToken))
        {
            string userId = _membershipService.CurrentMember.LocalState.SsoId;

            return await _apiService.UpdatePhoneNumberAsync(userId, phoneNumber, token);
        }

        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> GetBookingStatusAsync(string bookingId, CancellationToken token = default(CancellationToken))
        {
            string userId = _membershipService.CurrentMember.LocalState.SsoId;

            var result = await _apiService.GetReservationStatusAsync(userId, bookingId, token);

            return result;
        }

        /// <summary>
        /// Creates the reservation in a pending state for the given event; the response describes
        /// the registration that the confirm, status, update and remove calls then address by
        /// booking id.
        /// </summary>
        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> BookConsultationAsync(string eventId,
            CancellationToken token = default(CancellationToken))
        {
            var member = _membershipService.CurrentMember;

            var userId = member.LocalState.SsoId;
            var memershipId = member.MembershipId;
            var result = await _apiService.SendReservationStatusPendingAsync(userId, memershipId, eventId, token);

            return result;
        }

        /// <summary>
        /// Needs both the event id and the booking id, and passes the member's SsoId, booking,
        /// event and membership id in that order to mark the reservation complete.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> ConfirmConsultationAsync(string eventId, string bookingId, CancellationToken token = default(CancellationToken))
        {
            var member = _membershipService.CurrentMember;
            var userId = member.LocalState.SsoId;
            var memershipId = member.MembershipId;
            var result = await _apiService.SendReservationStatusCompleteAsync(userId, bookingId, eventId, memershipId, token);

            return result;
        }

        /// <summary>
        /// Cancels by booking id alone; the event id is not sent.
        /// </summary>
        public async Task<SchedulerResponseWrapper<bool>> RemoveBookingAsync(string bookingId, CancellationToken token = default(CancellationToken))
        {
            var member = _membershipService.CurrentMember;
            var userId = member.LocalState.SsoId;
            var memershipId = member.MembershipId;

            var result = await _apiService.SendReservationStatusCancelAsync(userId, bookingId, memershipId, token);

            return result;
        }

        public async Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> UpdateReservationAsync(string bookingId, CancellationToken token = default(CancellationToken))
        {
            var member = _membershipService.CurrentMember;
            var userId = member.LocalState.SsoId;
            var memershipId = member.MembershipId;

            var result = await _apiService.UpdateReservationAsync(userId, bookingId, memershipId, token);

            return result;
        }

        /// <summary>
        /// The queried member id comes from the caller, while the signed-in user's SsoId is sent
        /// alongside it as a separate argument.
        /// </summary>
        public async Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeeEventsAsync(string memberId, CancellationToken token)
        {
            string userId = _membershipService.CurrentMember.LocalState.SsoId;
            
            // The window is fixed relative to the call time in UTC: called at 10:00 UTC, it runs
            // from 10:00 UTC seven days earlier to 10:00 UTC thirty days later, 37 days in all.
            var lowerDate = DateTime.UtcNow.AddDays(-7);
            var upperDate = DateTime.UtcNow.AddDays(30);

            var result = await _apiService.GetAttendeeEventsAsync(memberId, lowerDate, upperDate, userId, token);

            return result;
        }

		/// <summary>
		/// Lists the attendees of one event, sending the signed-in user's SsoId with the event id.
		/// </summary>
		public async Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeesOfEvent(string eventId, CancellationToken token)
        {
            string userId = _membershipService.CurrentMember.LocalState.SsoId;
            return await _apiService.GetAttendeesOfEventAsync(eventId, userId, token);
        }
    }
}
