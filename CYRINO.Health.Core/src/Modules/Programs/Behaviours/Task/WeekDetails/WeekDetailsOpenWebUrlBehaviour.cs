/*
 * Opens a web URL task from week details with the default behaviour, then passes the program
 * status data manager to the task's OnOpenTask.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenWebUrlBehaviour : DefaultOpenWebUrlBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenWebUrlBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            // Reached only when base.Open returns normally; no exception is caught here.
            task.OnOpenTask(_dataManager);
        }
    }
}
