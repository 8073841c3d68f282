/*
 * Published by a votable task item after every dialog answer, whether yes, no or cancel.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages
{
    public class SlidingDialogPressedAnyButtonMessage : MvxMessage
    {
        public SlidingDialogPressedAnyButtonMessage(object sender) : base(sender)
        {
        }
    }
}
