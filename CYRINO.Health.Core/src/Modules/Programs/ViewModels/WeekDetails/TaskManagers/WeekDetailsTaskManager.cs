/*
 * A task manager that builds week detail lists by supplying WeekDetailsTaskFactory to
 * BaseTaskManager. It matches WeekDetailsReadOnlyTaskManager except for the factory.
 */
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Factories;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskManagers
{
    public class WeekDetailsTaskManager : BaseTaskManager, IWeekDetailsTaskManager
    {
        /// <summary>
        /// Forwards to the inherited GetTasksForSessionGroup and returns its list unchanged.
        /// </summary>
        public List<BaseListItemElementViewModel> GetAllTasksForGroup(IProgramStatusDataManager statusManager, SessionGroupModel group)
        {
            return GetTasksForSessionGroup(statusManager, group);
        }

        /// <summary>
        /// The factory is created once per manager instance and returned on every access.
        /// </summary>
        protected override ITaskFactory TaskFactory { get; } = new WeekDetailsTaskFactory();
    }
}
