/*
 * Tracks completed against total item counts and derives a percentage and a three-way state from
 * them.
 */
namespace CYRINO.Health.Core.Modules.Programs.Models
{
	public struct ProgressStatus
	{
		public enum ProgressState
		{
			NotStarted,
			InProgress,
			Completed
		}

		public int TotalCount { get; set; }
		public int CompletedCount { get; set; }
		public int RemainingCount => TotalCount - CompletedCount;

		public ProgressState State 
		{
			get 
			{
				float percent = GetProgressPercent();
				return percent >= 100 ? ProgressState.Completed : (percent <= 0 ? ProgressState.NotStarted : ProgressState.InProgress);
			}
		}

		public float GetProgressPercent ()
		{
			// A zero total counts as complete, so an empty set reports 100 and Completed, not
			// NotStarted.
			if (TotalCount == 0 || TotalCount == CompletedCount)
				return 100f;

			if (CompletedCount == 0)
				return 0f;

			// For example, 3 completed of 4 gives 0.75 * 100 = 75, which is InProgress.
			return ((float)CompletedCount / TotalCount) * 100f;
		}
	}
}
