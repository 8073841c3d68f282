/*
 * Opens a set-goal task from week details by navigating to the program goal creation screen. It
 * then records a "Set Program Goal" analytics action and passes the program status data manager to
 * the task's OnOpenTask.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsSetProgramGoalBehaviour : ITaskOpenBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsSetProgramGoalBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            // Session content and program ids come from the task model. The user program status id
            // comes from the injected data manager, not from the parent view model.
            parent.NavigationService.Navigate<CreateProgramGoalViewModel, CreateProgramGoalViewModel.Parameters>(new CreateProgramGoalViewModel.Parameters()
            {
                SessionContentId = task.Model.SessionContentId,
                ProgramId = task.Model.ProgramId,
                UserProgramStatusId = _dataManager.UserProgramStatusId
            });
            AnalyticsEx.TrackAction("Set Program Goal", "Week details");
            task.OnOpenTask(_dataManager);
        }
    }
}
