/*
 * Extends a user's program status with the full program details, overall completion progress,
 * stored measures, content statuses and goals. It adds per-session-group progress and status
 * lookups. Its Program member hides the base member so that the richer details type is exposed.
 */
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IUserProgramStatusDetailsModel : IUserProgramStatusInfoModel
	{
		IProgramDetailsModel Program { get; }

		ProgressStatus CompletionProgress { get; }

		List<DBUserMeasure> UserMeasures { get; }

		List<DBUserSessionContentStatus> SessionContentStatuses { get; }

		List<DBUserProgramGoal> UserProgramGoals { get; }
		List<DBUserSessionGroupGoal> UserSessionGroupGoals { get; }

		ProgressStatus GetSessionGroupCompletionProgress(Guid sessionGroupId);
		List<DBUserSessionContentStatus> GetStatusesForGroup(Guid sessionGroupId);
	}
}
