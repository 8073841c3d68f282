/*
 * Extends the default workout-opening behaviour for the week details screen by handing the opened
 * task the program status data manager once the default open has finished.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Behaviours.Task.Default;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task.WeekDetails
{
    /// <summary>
    /// Awaits the base open before marking, so the task is marked only if opening succeeds.
    /// </summary>
    public class WeekDetailsOpenWorkoutBehaviour : DefaultOpenWorkoutBehaviour
    {
        /// <summary>
        /// Held only to pass to each opened task; this class never calls it directly.
        /// </summary>
        private readonly IProgramStatusDataManager _dataManager;

        public WeekDetailsOpenWorkoutBehaviour(IProgramStatusDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public override async System.Threading.Tasks.Task OpenAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token)
        {
            await base.OpenAsync(task, parent, token);
            // The task gets the manager itself, so what is recorded on open is left to OnOpenTask.
            task.OnOpenTask(_dataManager);
        }
    }
}
