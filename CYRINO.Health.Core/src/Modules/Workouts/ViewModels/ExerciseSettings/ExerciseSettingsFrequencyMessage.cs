/*
 * Messenger message announcing a saved frequency pick; Interval reads the display Name of the
 * sending item, not its numeric Value.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ExerciseSettings
{
    public class ExerciseSettingsFrequencyMessage : MvxMessage
    {
        public ExerciseSettingsFrequencyMessage(ExerciseSettingsFrequencyItemViewModel sender) : base(sender)
        {
        }

        public string Interval
        {
            get
            {
                return ((ExerciseSettingsFrequencyItemViewModel)Sender).Name;
            }
        }
    }
}
