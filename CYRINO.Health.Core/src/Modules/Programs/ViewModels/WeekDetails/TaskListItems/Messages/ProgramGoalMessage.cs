/*
 * A goal message for the program-level goal. It adds the program goal history records to the base
 * sender, flag and text. TaskListItemTrackProgramGoalViewModel counts the goal as tracked when the
 * first history entry is non-null.
 */
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages
{
    public class ProgramGoalMessage : BaseGoalMessage
    {
        public List<DBUserProgramGoalHistory> Histories { get; }


        public ProgramGoalMessage(object sender, bool isSpecified, string goalText, List<DBUserProgramGoalHistory> histories) 
            : base (sender, isSpecified, goalText)
        {
            // The list is stored as given and is not copied. The subscriber calls FirstOrDefault
            // on it without a null check.
            Histories = histories;
        }
    }
}
