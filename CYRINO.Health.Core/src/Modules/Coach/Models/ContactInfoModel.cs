/*
 * Wraps the coach scheduler data manager's calls for updating a phone number, removing a booking
 * and confirming a consultation. Each method turns the manager's response into a plain bool or a
 * BookingInfo result. The methods share no state beyond the injected manager, so they can be
 * called in any order.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Membership;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class ContactInfoModel
    {
        private readonly ICoachSchedulerDataManager _coachSchedulerDataManager;

        public ContactInfoModel(ICoachSchedulerDataManager coachSchedulerDataManager)
        {
            _coachSchedulerDataManager = coachSchedulerDataManager;
        }

        public async Task<SchedulerResponseWrapper<bool>> UpdatePhoneNumberAsync(string phoneNumber, CancellationToken token = new CancellationToken())
        {
            var result = await _coachSchedulerDataManager.UpdatePhoneNumberAsync(phoneNumber, token);

            // Only a successful call whose result is also true counts; a successful call that
            // returns false still yields false, carrying the call's own status.
            if (result.Success && result.Result)
            {
                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, true);
            }

            return new SchedulerResponseWrapper<bool>(result.Status, false);
        }

        public async Task<SchedulerResponseWrapper<bool>> RemovePendingBookingAsync(string bookingId, CancellationToken token = new CancellationToken())
        {
            var response = await _coachSchedulerDataManager.RemoveBookingAsync(bookingId, token);

            if (response.Success)
            {
                return new SchedulerResponseWrapper<bool>(NetworkStatus.Success, true);
            }

            return new SchedulerResponseWrapper<bool>(response.Status, false);
        }

        public async Task<SchedulerResponseWrapper<BookingInfo>> TryAcceptConsultationAsync(CYRINO.Health.Core.Modules.Coach.Services.Entities.Api.ReservationRegistrationResponse bookingInfo, CancellationToken token = new CancellationToken())
        {
            var connfirmResponse = await _coachSchedulerDataManager.ConfirmConsultationAsync(bookingInfo.Event.Id, bookingInfo.Id, token);

            // Booking outcomes are reported inside a Success wrapper, so callers must read
            // BookingInfo.State rather than the network status alone.
            switch (connfirmResponse.Status)
            {
                case NetworkStatus.Success:
                    // An HTTP 400 that arrives with Success status is treated as a rejected
                    // booking, and the first reason from the bad-request message is kept.
                    if ((int)connfirmResponse.HttpStatus == 400)
                    {
                        return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Success, new BookingInfo
                        {
                            State = BookingState.Failed,
                            BadRequestValidationError = connfirmResponse.BadRequestMessage.FirstReason
                        });
                    }
                    return new SchedulerResponseWrapper<BookingInfo>(connfirmResponse.Status, new BookingInfo { State = BookingState.Success });
                // A 404 means the registration no longer exists, and it is mapped to a failed
                // booking with RegistrationNotFound.
                case NetworkStatus.NotFound404:
                    return new SchedulerResponseWrapper<BookingInfo>(NetworkStatus.Success, new BookingInfo { State = BookingState.Failed, BadRequestValidationError = BadRequestValidationError.RegistrationNotFound });
                default:
                    // Any other status passes through with no BookingInfo.
                    return new SchedulerResponseWrapper<BookingInfo>(connfirmResponse.Status);
            }
        }
    }
}
