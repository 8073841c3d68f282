/*
 * Task manager for recap materials that builds the task list from a status data manager and the
 * given session groups.
 */
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions
{
	public interface IRecapMaterialsTaksManager : IBaseTaskManager
	{
		List<BaseListItemElementViewModel> GetAllTasks(IProgramStatusDataManager statusManager, List<SessionGroupModel> groups);
	}
}
