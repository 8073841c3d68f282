/*
 * Async contract for coach scheduler calls, most keyed by an ssoid. It covers consultation
 * completion, phone updates, moving a reservation through pending, complete and cancel,
 * reservation status, attendee lists, and call slots. Results come in SchedulerResponseWrapper,
 * except the two slot queries, which use ResponseWrapper and take DateTimeOffset ranges with no
 * cancellation token.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Interfaces
{
    public interface ICoachSchedulerApiService
    {
        /// <summary>
        /// Each token defaults to default(CancellationToken), which can never be cancelled, so
        /// callers may omit it.
        /// </summary>
        Task<SchedulerResponseWrapper<bool>> HasCompletedCoachingConsultationAsync(string ssoid, CancellationToken token = default);
        Task<SchedulerResponseWrapper<bool>> UpdatePhoneNumberAsync(string ssoid, string phoneNumber, CancellationToken token = default);
        Task<SchedulerResponseWrapper<bool>> SendReservationStatusCompleteAsync(string ssoid, string registrationId, string eventId, string memberId, CancellationToken token = default);
        /// <summary>
        /// Pending takes a reservationId and returns a registration response. Complete and Cancel
        /// take a registrationId and return only bool.
        /// </summary>
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> SendReservationStatusPendingAsync(string ssoid, string memberId, string reservationId, CancellationToken token = default);
        Task<SchedulerResponseWrapper<bool>> SendReservationStatusCancelAsync(string ssoid, string registrationId, string memberId, CancellationToken token = default);
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> GetReservationStatusAsync(string ssoid, string registrationId, CancellationToken token = default);
        /// <summary>
        /// Puts memberId and the date range before ssoid, unlike the other methods that take an
        /// ssoid.
        /// </summary>
        Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeeEventsAsync(string memberId, DateTime startDate, DateTime endDate, string ssoid, CancellationToken token = default);
        Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeesOfEventAsync(string eventId, string ssoid, CancellationToken token = default);
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> UpdateReservationAsync(string ssoid, string registrationId, string memberId, CancellationToken token = default);
        Task<ResponseWrapper<List<CoachCallSlot>>> GetCoachCallSlotsAsync(DateTimeOffset startDate, DateTimeOffset endDate);
        Task<ResponseWrapper<List<CoachCallSlot>>> GetConsultationCallSlotsAsync(DateTimeOffset startDate, DateTimeOffset endDate);
    }
}
