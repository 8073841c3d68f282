/*
 * Holds the outcome of one booking attempt: a state, the reservation to forward on success, and an
 * optional validation error for failures.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class BookingInfo
    {
        public BookingState State { get; set; }

        public ReservationRegistrationResponse Reservation { get; set; }

        public BadRequestValidationError? BadRequestValidationError { get; set; }
    }
}
