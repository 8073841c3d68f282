/*
 * Opens a group fitness video task from week details with the default behaviour, then passes the
 * program status data manager to the task's OnOpenTask. Any exception is logged instead of
 * rethrown.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    public class WeekDetailsOpenGroupFitnessVideoBehaviour : DefaultOpenGroupFitnessVideoBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenGroupFitnessVideoBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            // Both calls share one try block. If base.Open throws, OnOpenTask is skipped, only the
            // exception message is logged, and the caller never sees the failure.
            try
            {
                base.Open(task, parent);
                task.OnOpenTask(_dataManager);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, LogLevel.Error);
            }
        }
    }
}
