/*
 * A recovery task item with no behaviour of its own beyond BaseTaskListItemViewModel.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems
{
	public class TaskListItemRecoveryViewModel : BaseTaskListItemViewModel
	{
		public TaskListItemRecoveryViewModel(ISessionContentModel model) : 
            base(model)
        { }
	}
}
