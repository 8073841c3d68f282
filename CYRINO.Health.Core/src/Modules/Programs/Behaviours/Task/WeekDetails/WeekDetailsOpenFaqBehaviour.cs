/*
 * Opens an FAQ task from week details with the default behaviour. It then records an analytics
 * action naming the task's content and hands the program status data manager to the task's
 * OnOpenTask.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenFaqBehaviour : DefaultOpenFaqBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenFaqBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            // The action text embeds ContentName, so each FAQ page is tracked as its own action.
            AnalyticsEx.TrackAction($"Open FAQ page: {task.ContentName}", "Week details");
            task.OnOpenTask(_dataManager);
        }
    }
}
