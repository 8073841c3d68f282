/*
 * Shows the week details screen's voting dialog for a program goal task, then lets the task run
 * its own open handling with the data manager. The parent and the task are both cast to concrete
 * types. A mismatch, like any other exception, is logged as fatal and swallowed.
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
    public class WeekDetailsTrackProgramGoalBehaviour : ITaskOpenBehaviour
    {
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsTrackProgramGoalBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Open(BaseTaskListItemViewModel task, IBaseViewModel parent)
        {
            try
            {
                var model = (WeekDetailsViewModel)parent;

                // The dialog call comes before OnOpenTask. If it throws, the task's open handling
                // does not run.
                model.ShowVotingDialogForItem((TaskListItemVotableViewModel)task);

                // A task that is not a TaskListItemVotableViewModel fails the cast above, so this
                // line is reached only for votable items.
                task.OnOpenTask(_dataManager);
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
