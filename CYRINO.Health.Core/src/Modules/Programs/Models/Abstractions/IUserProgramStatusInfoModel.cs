/*
 * Summary of one user's status in a program. It covers the ids, status history, current status,
 * the program, whether it can be started, and its start, completion and last activity times. Only
 * LastActivityDate is settable.
 */
using System;
using System.Collections.Generic;

using CYRINO.Health.Core.Modules.Programs.Enums;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IUserProgramStatusInfoModel
	{
		Guid UserProgramStatusId { get; }

		int PartyId { get; }

		int? PackageId { get; }

		Guid ProgramId { get; }

		List<UserProgramStatusHistoryModel> StatusHistory { get; }

		ProgramStatus CurrentStatus { get; }

		IProgramInfoModel Program { get; }

		bool CanBeStarted { get; }

		DateTime? LastActivityDate { get; set; }

		DateTime? StartedDateTime { get; }

		DateTime? CompletedDateTime { get; }
	}
}
