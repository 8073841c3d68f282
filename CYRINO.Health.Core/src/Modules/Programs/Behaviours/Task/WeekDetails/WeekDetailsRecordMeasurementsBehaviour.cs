/*
 * Opens a measurement recording task from week details: it marks the task opened, then navigates
 * to the daily measurement screen. The navigation parameter takes the program, user program status
 * and session group ids from the parent's Parameter, and the session content and session ids from
 * the task model. Any failure, including a parent that is not a WeekDetailsViewModel, is logged
 * and swallowed.
 */
using System;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsRecordMeasurementsBehaviour : ITaskOpenBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsRecordMeasurementsBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            try
            {
                // The cast comes first, so a wrong parent type throws before the task is marked
                // opened or any navigation starts.
                var weeklyParent = (WeekDetailsViewModel)parent;
                // Unlike the behaviours built on a default one, the task is marked opened before
                // navigating, so a navigation failure still leaves OnOpenTask called.
                task.OnOpenTask(_dataManager);
                var navigationParameter = new DailyTaskNavigationParameter(weeklyParent.Parameter.ProgramId, weeklyParent.Parameter.UserProgramStatusId, 
                    task.Model.SessionContentId, task.Model.SessionId, weeklyParent.Parameter.SessionGroupId);
                parent.NavigationService.Navigate<DailyTaskMeasurementViewModel, DailyTaskNavigationParameter>(navigationParameter);
            }
            catch (InvalidCastException ice)
            {
                Logger.Error(ice.TraceMessage(), LogLevel.Error);
            }
            catch (Exception e)
            {
                Logger.Error(e.TraceMessage(), LogLevel.Error);
            }
        }
    }
}
