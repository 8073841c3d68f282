/*
 * The shared base for goal-setting items. SetGoalCompleted records the goal text and completion in
 * one call, which drives the label changes made by subclasses.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public abstract class TaskListItemSetGoalViewModel : TaskListItemAutocompleteViewModel
    {
        protected string GoalText;

        protected TaskListItemSetGoalViewModel(ISessionContentModel model) : base(model)
        {
        }

        public void SetGoalCompleted(bool isDailyTaskCompleted, string goalText)
        {
            // GoalText is assigned before IsDailyTaskCompleted because subclass setters for
            // IsDailyTaskCompleted run on that assignment.
            GoalText = goalText;
            IsDailyTaskCompleted = isDailyTaskCompleted;
        }
    }
}
