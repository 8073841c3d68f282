/*
 * Abstract messenger message that carries whether a goal is specified and its text, passing the
 * sender on to MvxMessage.
 */
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
    public abstract class BaseGoalMessage : MvxMessage
    {
        public bool IsSpecified { get; }
        public string GoalText { get; }

        protected BaseGoalMessage(object sender, bool isSpecified, string goalText) : base(sender)
        {
            IsSpecified = isSpecified;
            GoalText = goalText;
        }
    }
}
