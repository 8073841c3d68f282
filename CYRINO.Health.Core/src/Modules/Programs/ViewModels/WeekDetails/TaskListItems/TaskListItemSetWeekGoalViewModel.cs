/*
 * A week-goal setting item whose label switches to a fixed text once the goal is set. Its label is
 * not set at construction.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemSetWeekGoalViewModel : TaskListItemSetGoalViewModel
	{
        public TaskListItemSetWeekGoalViewModel(ISessionContentModel model) : base(model)
        {
        }

        public override bool IsDailyTaskCompleted
        {
            get { return base.IsDailyTaskCompleted; }
            set
            {
                base.IsDailyTaskCompleted = value;
                // When incomplete, the label goes back to the plain content name.
                TaskName = value ? "Behavior goal set" : Model.ContentName;
            }
        }
    }
}
