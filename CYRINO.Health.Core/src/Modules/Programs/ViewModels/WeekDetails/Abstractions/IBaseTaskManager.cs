/*
 * Shared task manager contract. It opens a task under a parent view model, and it tests a list
 * element, handing back the task through the out parameter.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.ViewModels;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
	public interface IBaseTaskManager
	{
		Task OpenTaskAsync(BaseTaskListItemViewModel task, IBaseViewModel parent, CancellationToken token);

		bool IsNotTask(BaseListItemElementViewModel element, out BaseTaskListItemViewModel task);
	}
}
