/*
 * Maps a DurationInterval value to its display text, taken from the DateTimePeriod string
 * resources, so duration units can be shown to the user. A single switch holds all of the logic.
 */
using System;
using CYRINO.Health.Core.Resources.Strings;
using ALBEVAN.HealthAssessment.DTO.Enums;

namespace CYRINO.Health.Core.Modules.HealthAssessment.Extensions
{
    public static class HealthAssessmentExt
    {
        public static string Display(this DurationInterval durationInterval)
        {
            switch (durationInterval)
            {
                case DurationInterval.Years:
                {
                    return DateTimePeriod.Years;
                }
                case DurationInterval.Weeks:
                {
                    return DateTimePeriod.Weeks;
                }
                case DurationInterval.Days:
                {
                    return DateTimePeriod.Days;
                }
                case DurationInterval.Hours:
                {
                    return DateTimePeriod.Hours;
                }
                case DurationInterval.Minutes:
                {
                    return DateTimePeriod.Minutes;
                }
                case DurationInterval.Seconds:
                {
                    return DateTimePeriod.Seconds;
                }
                // Any value that has no case above, such as an out-of-range cast, returns an empty
                // string instead of throwing.
                default:
                {
                    return String.Empty;
                }
            }
        }
    }
}
