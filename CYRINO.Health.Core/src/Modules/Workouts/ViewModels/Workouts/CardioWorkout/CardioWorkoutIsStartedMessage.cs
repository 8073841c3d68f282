/*
 * Messenger message announcing that a cardio workout has started, carrying the workout template
 * id; the id is set only through the constructor, together with the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout
{
    public class CardioWorkoutIsStartedMessage : MvxMessage
    {
        public int WorkoutTemplateID { get; private set; }

        public CardioWorkoutIsStartedMessage(object sender, int workoutTemplateID) : base(sender)
        {
            WorkoutTemplateID = workoutTemplateID;
        }
    }
}
