/*
 * A strength result with get-only properties and only a parameterless constructor, so every
 * property keeps its default: null strings, DateTime.MinValue, and zero for the enums and rating.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Workout;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class StrengthWorkoutResultModel : IStrengthWorkoutResult
	{
		public string LocalKey { get; }
		public string RemoteKey { get; }
		public string Name { get; }
		public DateTime DateCreated { get; }
		public DateTime DateEnded { get; }
		public WorkoutSessionType ActivityType { get; }
		public WorkoutType Type { get; }
		public int Rating { get; }
		public string Note { get; }

		public StrengthWorkoutResultModel()
		{
		}
	}
}
