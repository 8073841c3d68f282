/*
 * A program-goal setting item whose label shows whether the goal is set, using the content name in
 * both states.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemSetProgramGoalViewModel : TaskListItemSetGoalViewModel
    {
        public TaskListItemSetProgramGoalViewModel(ISessionContentModel model)
            : base(model)
        {
            // Sets the initial label directly. The completion setter is not run during
            // construction.
            TaskName = $"Set {Model.ContentName}";
        }

        public override bool IsDailyTaskCompleted
        {
            get { return base.IsDailyTaskCompleted; }
            set
            {
                base.IsDailyTaskCompleted = value;
                // For example, with ContentName "Weight Goal" the label reads "Set Weight Goal"
                // when incomplete and "Weight Goal Set" when complete.
                TaskName = value ? $"{Model.ContentName} Set" : $"Set {Model.ContentName}";
            }
        }
    }
}
