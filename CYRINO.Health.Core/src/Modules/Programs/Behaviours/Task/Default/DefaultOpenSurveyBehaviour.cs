/*
 * Navigates to the daily task survey web screen with the task's content URI and name, plus the
 * session content and program ids from the task model. The user program status id comes from the
 * constructor, not from the task, so each instance serves one program status.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenSurveyBehaviour : ITaskOpenBehaviour
    {
        private readonly Guid _userProgramStatusId;

        public DefaultOpenSurveyBehaviour(Guid userProgramStatusId)
        {
            this._userProgramStatusId = userProgramStatusId;
        }


        /// <summary>
        /// Object initializer values are set after the constructor's URI and name, on the same
        /// parameter object.
        /// </summary>
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            parent.NavigationService.Navigate<DailyTaskSurveyWebViewModel, DailyTaskSurveyWebViewModel.DailyTaskSurveyWebViewModelParameters>(new DailyTaskSurveyWebViewModel.DailyTaskSurveyWebViewModelParameters(task.ContentUri, task.ContentName)
            {
                SessionContentId = task.Model.SessionContentId,
                ProgramId = task.Model.ProgramId,
                UserProgramStatusId = this._userProgramStatusId
            });
        }
    }
}
