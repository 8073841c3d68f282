/*
 * Completes a program from the week details screen. It runs the default completion behaviour
 * unchanged, then records a "Complete Program" analytics action under the "Week details" category.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeakDetailsCompleteProgramBehaviour : DefaultCompleteProgramBehaviour
    {
        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            // This runs only after base.Open returns, so an exception from the default behaviour
            // skips the analytics call.
            AnalyticsEx.TrackAction("Complete Program", "Week details");
        }
    }
}
