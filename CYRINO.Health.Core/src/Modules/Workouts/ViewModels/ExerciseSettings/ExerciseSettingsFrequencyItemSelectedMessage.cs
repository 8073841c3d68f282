/*
 * Messenger message that carries the frequency item whose Select command fired, so a subscriber
 * can read the picked item from Model.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    public class ExerciseSettingsFrequencyItemSelectedMessage : MvxMessage
    {
        public ExerciseSettingsFrequencyItemSelectedMessage(ExerciseSettingsFrequencyItemViewModel sender) : base(sender)
        {
            Model = sender;
        }

        public ExerciseSettingsFrequencyItemViewModel Model { get; private set; }
    }
}
