/*
 * A task manager that builds week detail lists of read-only items by supplying
 * WeekDetailsReadOnlyTaskFactory to BaseTaskManager. It is identical to WeekDetailsTaskManager
 * except for the factory it uses.
 */
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Factories;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskManagers
{
	public class WeekDetailsReadOnlyTaskManager : BaseTaskManager, IWeekDetailsTaskManager
	{
		/// <summary>
		/// Returns exactly what the inherited GetTasksForSessionGroup produces for the group.
		/// </summary>
		public List<BaseListItemElementViewModel> GetAllTasksForGroup(IProgramStatusDataManager statusManager, SessionGroupModel group)
		{
			return GetTasksForSessionGroup(statusManager, group);
		}

	    /// <summary>
	    /// Each manager instance creates its own factory once and keeps it for its lifetime.
	    /// </summary>
	    protected override ITaskFactory TaskFactory { get; } = new WeekDetailsReadOnlyTaskFactory();
	}
}
