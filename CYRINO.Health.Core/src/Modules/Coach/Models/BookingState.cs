/*
 * Two-valued outcome of a coach booking attempt: succeeded or failed.
 */
namespace CYRINO.Health.Core.Modules.Coach.Models
{
    public enum BookingState
    {
        Success,
        Failed
    }
}
