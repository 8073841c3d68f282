/*
 * Published by a votable task item when its sliding dialog ends with a confirming answer.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages
{
    public class SlidingDialogConfirmedMessage : MvxMessage
    {
        public SlidingDialogConfirmedMessage(object sender) : base(sender)
        {
        }
    }
}
