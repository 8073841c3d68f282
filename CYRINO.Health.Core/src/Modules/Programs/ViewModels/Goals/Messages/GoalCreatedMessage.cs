/*
 * Messenger message announcing a created goal, carrying its text and the HealthyGoalType that says
 * which kind of goal it is.
 */
using CYRINO.Health.Core.Modules.Programs.Enums;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Messages
{
    public class GoalCreatedMessage : MvxMessage
    {
        public string GoalText { get; set; }

        public HealthyGoalType HealthyGoalType { get; set; }

        public GoalCreatedMessage(object sender, string goalText, HealthyGoalType healthyGoalType)
            : base(sender)
        {
            GoalText = goalText;
            HealthyGoalType = healthyGoalType;
        }
    }
}
