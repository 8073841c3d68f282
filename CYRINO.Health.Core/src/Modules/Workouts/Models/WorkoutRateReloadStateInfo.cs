/*
 * Carries a rating and a comment through the RateStateInfoResult base, plus a workout type number,
 * a workout key and two flags.
 */
using CYRINO.Health.Core.ViewModels.Interrupters;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class WorkoutRateReloadStateInfo : RateStateInfoResult
	{
		public WorkoutRateReloadStateInfo()
		{
		}

		public WorkoutRateReloadStateInfo(
			int rate,
			string comment)
			: base(rate, comment)
		{}

		public int WorkoutType { get; set; }
		public string WorkoutKey { get; set; }
		public bool IsComingFromRootTracking { get; set; }
		public bool IsSavingCardioFromHome { get; set; }
	}
}
