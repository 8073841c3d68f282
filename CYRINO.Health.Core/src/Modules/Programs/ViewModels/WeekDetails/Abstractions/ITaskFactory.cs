/*
 * Builds a task list item from status data, one session content and its position.
 */
using CYRINO.Health.Core.Modules.Programs.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
	public interface ITaskFactory
	{
		BaseTaskListItemViewModel Create(IProgramStatusDataManager statusManager, ISessionContentModel content, int position);
	}
}
