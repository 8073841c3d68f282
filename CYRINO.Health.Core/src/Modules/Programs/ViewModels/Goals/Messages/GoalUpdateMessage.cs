/*
 * Messenger message announcing a goal change, with a flag telling subscribers whether they need to
 * update.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages
{
    public class GoalUpdateMessage : MvxMessage
    {
        public bool NeedUpdate { get; }

        public GoalUpdateMessage(object sender, bool needUpdate)
            : base(sender)
        {
            NeedUpdate = needUpdate;
        }
    }
}
