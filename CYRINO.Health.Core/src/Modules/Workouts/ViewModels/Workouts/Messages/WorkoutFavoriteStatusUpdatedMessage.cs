/*
 * Messenger payloads that report a workout was favorited or unfavorited. Each carries the workout
 * type, the workout's identifier and the new status. The video variant carries a string identifier
 * instead of an int.
 */
using System;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages
{
	public class WorkoutFavoriteStatusUpdatedMessage : MvxMessage
	{
		public int WorkoutID { get; private set; }
		public bool IsFavorited { get; protected set; }
		public WorkoutType Type { get; protected set; }

		public WorkoutFavoriteStatusUpdatedMessage(object sender) : base(sender)
		{
		}

		public WorkoutFavoriteStatusUpdatedMessage(object sender, WorkoutType type, int workoutId, bool isFavorited) : base(sender)
		{
			WorkoutID = workoutId;
			IsFavorited = isFavorited;
			Type = type;
		}
	}

	public class VideoWorkoutFavoriteStatusUpdatedMessage : WorkoutFavoriteStatusUpdatedMessage
	{
		/// <summary>
		/// Hides the inherited int WorkoutID. A reader holding the base type sees the int property,
		/// which the video constructor leaves at 0.
		/// </summary>
		public string WorkoutID { get; protected set; }

		public VideoWorkoutFavoriteStatusUpdatedMessage(object sender, WorkoutType type, string workoutId, bool isFavorited) : base(sender)
		{
			WorkoutID = workoutId;
			IsFavorited = isFavorited;
			Type = type;
		}
	}
}
