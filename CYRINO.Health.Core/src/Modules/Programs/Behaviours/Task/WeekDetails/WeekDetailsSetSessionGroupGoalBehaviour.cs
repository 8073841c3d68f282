/*
 * Opens the behaviour goal selection screen for a week details task. It tracks an analytics action
 * and lets the task run its own open handling with the data manager. It then navigates with a
 * parameter that mixes the task model's program, session content and session ids, the data
 * manager's user program status id, and the week screen's session group id. Any exception is
 * logged as fatal and swallowed.
 */
using System;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsSetSessionGroupGoalBehaviour : ITaskOpenBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;
        public WeekDetailsSetSessionGroupGoalBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            try
            {
                // The cast comes first. A parent that is not a WeekDetailsViewModel throws before
                // analytics is tracked or the task is touched.
                var model = (WeekDetailsViewModel)parent;
                AnalyticsEx.TrackAction("Select a Behavior Goal", "Week details");

                // Runs before navigation. If it throws, navigation is skipped and the exception is
                // only logged.
                task.OnOpenTask(_dataManager);

                var parameter = new DailyTaskNavigationParameter(task.Model.ProgramId, _dataManager.UserProgramStatusId, task.Model.SessionContentId, task.Model.SessionId, model.Parameter.SessionGroupId);
                parent.NavigationService
                    .Navigate<BehaviorGoalSelectionViewModel, DailyTaskNavigationParameter>(
                        parameter);
            }
            catch (InvalidCastException ex)
            {
                Logger.Error(ex.TraceMessage(), LogLevel.Fatal);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage(), LogLevel.Fatal);
            }
        }
    }
}
