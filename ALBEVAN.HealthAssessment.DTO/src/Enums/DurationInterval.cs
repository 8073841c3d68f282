/*
 * Gives the unit paired with a numeric duration, from Seconds to Years.
 */
namespace ALBEVAN.HealthAssessment.DTO.Enums
{
    public enum DurationInterval
    {
        Seconds,
        Minutes,
        Hours,
        Days,
        Weeks,
        Months,
        Years
    }
}
