/*
 * Builds a read-only cardio result from a stored workout row. Keys, name, dates, rating and notes
 * come straight from the row, and the rest comes from its serialized result. The constructor
 * rejects rows that are not Cardio or WithoutHR, or that have an empty result string, and then
 * converts that string into a WorkoutActivityModel. Activity type is read from the model's Detail.
 * Distance, speed and pace are read from its channel details under the keys "distance" and
 * "speed", and a missing channel leaves its value at zero.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Workout;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace CYRINO.Health.Core.Modules.Workouts.Models
{
	public class CardioWorkoutResultModel : ICardioWorkoutResult
	{
		public string LocalKey { get; }
		public string RemoteKey { get; }
		public string Name { get; }
		public DateTime DateCreated { get; }
		public DateTime DateEnded { get; }
		public WorkoutSessionType ActivityType { get; }
		public int Rating { get; }
		public string Note { get; }
		public double Distance_Miles { get; }
		public TimeSpan Duration { get; }
		public double AveragePace_MinPerMile { get; }
		public double AverageSpeed_Miles { get; }
		public WorkoutType Type { get; }

		public CardioWorkoutResultModel(
			DBWorkoutResults dbWorkout)
		{
			Type = dbWorkout.WorkoutType;
			// Only these two workout types are accepted, and any other type throws before any
			// property besides Type is set.
			if (Type != WorkoutType.Cardio && Type != WorkoutType.WithoutHR)
			{
				throw new ArgumentException("dbWorkout must be of a Cardio type.");
			}

			if (string.IsNullOrEmpty(dbWorkout.WorkoutResult))
			{
				throw new ArgumentException("dbWorkout contains no data.");
			}

			LocalKey = dbWorkout.WorkoutInstanceKey;
			RemoteKey = dbWorkout.ResultKey;

			Name = dbWorkout.Name;
			DateCreated = dbWorkout.DateCreated;
			DateEnded = dbWorkout.DateEnded;

			WorkoutActivityModel activity = dbWorkout.WorkoutResult.ToWorkoutActivityModel();
			Detail detail = activity?.Detail;
			// A missing detail, a null type or an unknown type name all fall back to
			// WorkoutSessionType.Undefined.
			ActivityType = Enum.TryParse(detail?.Type, out WorkoutSessionType type) ? type : WorkoutSessionType.Undefined;
			Rating = dbWorkout.WorkoutRating;
			Note = dbWorkout.WorkoutNotes;

			// Duration runs from DateStarted, not DateCreated, to DateEnded.
			Duration = dbWorkout.DateEnded - dbWorkout.DateStarted;

			var channels = activity?.ChannelsActivity?.Details;
			IActivityDetail channel;
			IActivityDetail channel2 = null;

			// The "distance" entry is cast to DistanceDetail and the "speed" entry to SpeedDetail,
			// so an entry of another type throws InvalidCastException. Both values are rounded to
			// two decimals.
			if (channels != null && channels.TryGetValue("distance", out channel))
			{
				Distance_Miles = Math.Round(((DistanceDetail)channel).DistanceInMiles, 2);
			}

			if (channels != null && channels.TryGetValue("speed", out channel2))
			{
				AverageSpeed_Miles = Math.Round(((SpeedDetail)channel2).AverageSpeedInMilesPerHour, 2);
			}

			// A failed TryGetValue leaves channel2 null, so pace is set only when a speed entry
			// exists. Pace is held in seconds per mile and divided by 60, so 540 seconds per mile
			// gives 9 minutes per mile.
			if (channel2 != null)
			{
				AveragePace_MinPerMile = Math.Round((((SpeedDetail)channel2).AveragePaceInSecondsPerMile / 60), 2);
			}
		}
	}
}
