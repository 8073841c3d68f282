/*
 * Opens a survey task from week details with the default behaviour, then passes the program status
 * data manager to the task's OnOpenTask.
 */
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenSurveyBehaviour : DefaultOpenSurveyBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        /// <summary>
        /// The base receives UserProgramStatusId as it is when this behaviour is constructed. So
        /// dataManager must be non-null and already hold the id.
        /// </summary>
        public WeekDetailsOpenSurveyBehaviour(IProgramStatusDataManager dataManager) 
            : base(dataManager.UserProgramStatusId)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            base.Open(task, parent);
            task.OnOpenTask(_dataManager);
        }
    }
}
