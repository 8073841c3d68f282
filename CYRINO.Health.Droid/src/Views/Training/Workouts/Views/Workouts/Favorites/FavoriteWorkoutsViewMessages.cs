/*
 * Defines three messenger messages that carry only their sender; the favorites view uses them for
 * long-click mode switching, mode-switch notices and unsubscribing.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Favorites
{
    public class ItemLongClickedMessage : MvxMessage
    {
        public ItemLongClickedMessage(object sender) : base(sender)
        {
        }
    }

    public class SwitchModeMessage : MvxMessage
    {
        public SwitchModeMessage(object sender) : base(sender)
        {
        }
    }

    public class UnsubscribeMessage : MvxMessage
    {
        public UnsubscribeMessage(object sender) : base(sender)
        {
        }
    }
}
