/*
 * Coach scheduler reservation states: pending, completed or cancelled; Pending is the default.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum CoachSchedulerReservationStatus
    {
        Pending,
        Completed,
        Cancelled
    }
}
