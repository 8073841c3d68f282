/*
 * Pairs the scheduler state from the consultation lookup with the member's fetched consultations;
 * PendingConsultations stays unset when completion is decided without listing bookings.
 */
using System.Collections.ObjectModel;
using CYRINO.Health.Core.Modules.Coach.ViewModels;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;

namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public class MemberConsultationStateInfo
    {
        public CoachSchedulerState SchedulerState { get; set; }
        public ReadOnlyCollection<ReservationRegistrationResponse> PendingConsultations { get; set; }
    }
}
