/*
 * A goal message for the week, or session group, goal. It carries the session group goal history
 * records along with the base sender, flag and text.
 */
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages
{
    public class WeekGoalMessage : BaseGoalMessage
    {
        public List<DBUserSessionGroupGoalHistory> Histories { get; }

        public WeekGoalMessage(object sender, bool isSpecified, string goalText, List<DBUserSessionGroupGoalHistory> histories)
            : base(sender, isSpecified, goalText)
        {
            // The list reference is stored as passed, without a copy or a null check.
            Histories = histories;
        }
    }
}
