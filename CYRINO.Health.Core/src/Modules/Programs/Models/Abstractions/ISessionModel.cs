/*
 * Read-only view of one session in a session group: its name, description, duration, goal tracking
 * flag, ordering, content list and dates. Only ProgramId has a setter.
 */
using CYRINO.ProgramService.Dto;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface ISessionModel
	{
		Guid SessionId { get; }

		Guid SessionGroupId { get; }

		string Name { get; }

		string Description { get; }

		DurationInterval DurationInterval { get; }

		int DurationValue { get; }

		bool? TrackGoals { get; }

		int? OrderBy { get; }

		List<SessionContentModel> SessionContent { get; }

		DateTime? InactiveDate { get; }

		DateTime CreatedDate { get; }

		DateTime? ModifiedDate { get; }

		Guid ProgramId { get; set; }
	}
}
