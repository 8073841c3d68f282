/*
 * Like program goal tracking, it shows the voting dialog and then runs the task's open handling.
 * It does this only while the daily task is not completed; opening a completed task does nothing.
 * Type mismatches or other exceptions are logged as fatal and swallowed.
 */
using System;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsTrackSessionGroupGoalBehaviour : ITaskOpenBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;
        public WeekDetailsTrackSessionGroupGoalBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            try
            {
                // The completion check comes before the casts. A completed task with an unexpected
                // parent type therefore neither throws nor logs.
                if (!task.IsDailyTaskCompleted)
                {

                    var model = (WeekDetailsViewModel)parent;
                    model.ShowVotingDialogForItem((TaskListItemVotableViewModel)task);
                    task.OnOpenTask(_dataManager);
                }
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
