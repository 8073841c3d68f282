/*
 * A week-goal tracking item that its owner updates directly through Update rather than through a
 * messenger subscription.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems.Messages;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemTrackWeekGoalViewModel : TaskListItemTrackGoalViewModel
    {
        public TaskListItemTrackWeekGoalViewModel(IMvxMessenger mvxMessenger, string postActionPrompt, ISessionContentModel model)
            : base(postActionPrompt, model, mvxMessenger)
        {
        }

        /// <summary>
        /// A null or empty goalText gives the placeholder label and a disabled item. For example,
        /// Update("", true) leaves the item disabled and marked completed. Completion is set last,
        /// so its IsEnabled notification reflects every change made here.
        /// </summary>
        public void Update(string goalText, bool completed)
        {
            SetGoalIsSpecified = !string.IsNullOrEmpty(goalText);
            TaskName = SetGoalIsSpecified ? goalText : "Will appear once goal is set";
            IsEnabled = SetGoalIsSpecified;
            IsDailyTaskCompleted = completed;
        }
    }
}
