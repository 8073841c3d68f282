/*
 * Declares the asynchronous contract for coach consultation scheduling: checking whether a
 * consultation was completed, updating the phone number, booking, confirming, querying, updating
 * and removing reservations, and listing attendees and coach call slots. The scheduler calls wrap
 * their payload in a SchedulerResponseWrapper, while the slot query uses ResponseWrapper. Booking
 * and confirmation are separate calls, and ConfirmConsultationAsync takes both the event id and
 * the booking id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Entity.Net;

namespace CYRINO.Health.Core.Interfaces
{
    public interface ICoachSchedulerDataManager
    {
        Task<SchedulerResponseWrapper<bool>> HasCompletedCoachingConsultationAsync(System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        Task<SchedulerResponseWrapper<bool>> UpdatePhoneNumberAsync(string phoneNumber, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> GetBookingStatusAsync(string bookingId, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> BookConsultationAsync(string eventId, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        Task<SchedulerResponseWrapper<bool>> ConfirmConsultationAsync(string eventId, string bookingId, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        Task<SchedulerResponseWrapper<bool>> RemoveBookingAsync(string bookingId, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        /// <summary>
        /// This member and GetAttendeesOfEvent give the cancellation token no default, so every
        /// caller must pass one, even CancellationToken.None.
        /// </summary>
        Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeeEventsAsync(string memberId, System.Threading.CancellationToken token);
        Task<SchedulerResponseWrapper<List<ReservationRegistrationResponse>>> GetAttendeesOfEvent(string eventId, System.Threading.CancellationToken token);
        Task<SchedulerResponseWrapper<ReservationRegistrationResponse>> UpdateReservationAsync(string bookingId, System.Threading.CancellationToken token = default(System.Threading.CancellationToken));
        /// <summary>
        /// Takes no cancellation token, and its list comes in a ResponseWrapper rather than the
        /// scheduler wrapper used by the other members.
        /// </summary>
        Task<ResponseWrapper<List<CoachCallSlot>>> GetCoachConsultationsAsync(DateTimeOffset startDate, DateTimeOffset endDate);
    }

}
