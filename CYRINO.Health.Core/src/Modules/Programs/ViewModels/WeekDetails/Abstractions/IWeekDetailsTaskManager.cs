/*
 * Task manager for week details that builds the list elements for one session group from a status
 * data manager. It inherits task opening and task checks from the base manager.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.ViewModels;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions
{
	public interface IWeekDetailsTaskManager : IBaseTaskManager
	{
		List<BaseListItemElementViewModel> GetAllTasksForGroup(IProgramStatusDataManager statusManager, SessionGroupModel group);
	}
}
