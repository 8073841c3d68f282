/*
 * Four coach scheduler states covering no consultations, scheduled, completed and unavailable.
 */
namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    public enum CoachSchedulerState
    {
        NoConsults,
        ConsultScheduled,
        ConsultComplete,
        ConsultsNotAvailable
    }
}
