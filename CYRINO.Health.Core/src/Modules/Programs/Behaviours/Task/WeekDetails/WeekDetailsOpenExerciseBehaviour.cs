/*
 * Opens an exercise task from week details with the default behaviour, then passes the injected
 * program status data manager to the task's OnOpenTask.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenExerciseBehaviour : DefaultOpenExerciseBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenExerciseBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            // This runs only if base.Open returns without throwing.
            task.OnOpenTask(_dataManager);
        }
    }
}
