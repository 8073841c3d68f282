/*
 * Behaviour contracts for opening a task list item from a parent view model; the asynchronous
 * variant extends the synchronous one.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.ViewModels;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Programs.Behaviours.Task
{
    public interface ITaskOpenBehaviour
    {
        void Open(BaseTaskListItemViewModel task, IBaseViewModel parent);
    }

    public interface IAsyncTaskOpenBehaviour: ITaskOpenBehaviour
    {
        /// <summary>
        /// The return type is written in full because a bare Task here would resolve to the
        /// enclosing Task namespace.
        /// </summary>
        System.Threading.Tasks.Task OpenAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token);
    }
}
