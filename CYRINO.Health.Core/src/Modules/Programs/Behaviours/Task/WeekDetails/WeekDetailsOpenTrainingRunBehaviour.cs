/*
 * Opens a training run task from week details with the default behaviour, then records an "Open
 * Training Run" analytics action. Unlike most behaviours here, it takes no data manager and never
 * calls OnOpenTask.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenTrainingRunBehaviour : DefaultOpenTrainingRunBehaviour
    {
        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            AnalyticsEx.TrackAction("Open Training Run", "Week details");
        }
    }
}
