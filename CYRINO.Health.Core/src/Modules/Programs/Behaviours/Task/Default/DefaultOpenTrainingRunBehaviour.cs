/*
 * Opens the cardio run selection screen for a training run task. The navigation parameter combines
 * the week details screen's own program, user program status and session group ids with the task
 * model's session content and session ids. Any failure is logged as fatal and swallowed, including
 * a parent that is not a WeekDetailsViewModel.
 */
using System;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default
{
    public class DefaultOpenTrainingRunBehaviour : ITaskOpenBehaviour
    {
        public virtual void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            try
            {
                var model = (WeekDetailsViewModel)parent;
                // The argument order is program id, status id, session content id, session id,
                // session group id. Keep it when changing either side.
                var parameter = new DailyTaskNavigationParameter(model.Parameter.ProgramId, model.Parameter.UserProgramStatusId, task.Model.SessionContentId, task.Model.SessionId, model.Parameter.SessionGroupId);
                parent.NavigationService
                    .Navigate<DailyTaskRunSelectCardioViewModel, DailyTaskNavigationParameter>(
                        parameter);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage(), LogLevel.Fatal);
                
            }
        }
    }
}
