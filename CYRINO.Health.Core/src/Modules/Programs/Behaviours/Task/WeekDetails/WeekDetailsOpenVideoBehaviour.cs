/*
 * Opens a video task from week details through the default video behaviour, which is built with
 * the injected native video player opener. It then passes the program status data manager to the
 * task's OnOpenTask.
 */
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenVideoBehaviour : DefaultOpenVideoBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenVideoBehaviour(IProgramStatusDataManager dataManager, INativeVideoPlayerOpener playerOpener)
            : base(playerOpener)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            // Skipped if base.Open throws, since nothing is caught here.
            task.OnOpenTask(_dataManager);
        }
    }
}
