/*
 * Messenger payload announcing that a workout started. It carries the workout ID and the user
 * workout key, both set once in the constructor.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages
{
	public class WorkoutIsStartedMessage : MvxMessage
	{
		public int WorkoutID { get; private set; }
		public string UserWorkoutKey { get; private set; }

		public WorkoutIsStartedMessage(object sender, int workoutID, string userWorkoutKey) : base(sender)
		{
			WorkoutID = workoutID;
			UserWorkoutKey = userWorkoutKey;
		}
	}
}
