/*
 * Opens an FAQ page exactly as the default FAQ behaviour does, then tracks an analytics action
 * naming the page under wellness program materials. Tracking happens even when no web opener was
 * found.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.RecapMaterials
{
    public class RecapOpenFaqBehaviour : DefaultOpenFaqBehaviour
    {
        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            AnalyticsEx.TrackAction($"Open FAQ page: {task.ContentName}", "Wellness Program Materials");
        }
    }
}
