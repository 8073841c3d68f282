/*
 * A plain task item. WeekDetailsReadOnlyTaskFactory sets its OpenBehaviour and Position after it
 * is constructed.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
    public class TaskListItemReadOnlyViewModel : BaseTaskListItemViewModel
    {
        public TaskListItemReadOnlyViewModel(ISessionContentModel sessionContentModel) : base(sessionContentModel)
        {
        }
    }
}
