/*
 * Turns a DurationInterval into its display label, read from the DateTimePeriod string resources
 * rather than from fixed text.
 */
using CYRINO.Health.Core.Resources.Strings;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Extensions
{
	public static class DurationIntervalExt
	{
		public static string Display(this DurationInterval durationInterval)
		{
			switch (durationInterval)
			{
				case DurationInterval.Years: return DateTimePeriod.Years;
				case DurationInterval.Weeks: return DateTimePeriod.Weeks;
				case DurationInterval.Days: return DateTimePeriod.Days;
				case DurationInterval.Hours: return DateTimePeriod.Hours;
				case DurationInterval.Minutes: return DateTimePeriod.Minutes;
				case DurationInterval.Seconds: return DateTimePeriod.Seconds;
				// Any interval without a case here displays as an empty string rather than
				// throwing.
				default: return string.Empty;
			}
		}
	}
}
