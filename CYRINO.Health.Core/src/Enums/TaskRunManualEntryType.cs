/*
 * Fields of a manual run entry: date, distance, duration, average speed and average pace. Each has
 * a Display label.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum TaskRunManualEntryType
    {
        [Display("Date", "")]
        Date,
        [Display("Distance", "")]
        Distance,
        [Display("Duration", "")]
        Duration,
        [Display("Average Speed", "")]
        AverageSpeed,
        [Display("Average Pace", "")]
        AveragePace
    }
}
