/*
 * Messenger payload announcing that a workout finished. It carries the workout type and the user
 * workout key, and both are fixed at construction.
 */
using System;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages
{
	public class WorkoutIsCompleteMessage : MvxMessage
	{
		public WorkoutType Type { get; private set; }
		public string UserWorkoutKey { get; private set; }

		public WorkoutIsCompleteMessage(object sender, WorkoutType type, string userWorkoutKey) : base(sender)
		{
			Type = type;
			UserWorkoutKey = userWorkoutKey;
		}
	}
}
