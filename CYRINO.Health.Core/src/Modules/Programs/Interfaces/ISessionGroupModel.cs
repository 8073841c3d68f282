/*
 * Contract for a session group within a program. It holds the group's ordering, display texts,
 * nullable goal count bounds, user-generated goal flag, image, lifecycle dates and the list of
 * sessions it contains, which can be reassigned.
 */
using CYRINO.Health.Core.Modules.Programs.Models;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	public interface ISessionGroupModel
	{
		Guid ProgramId { get; set; }
		Guid SessionGroupId { get; set; }
		int? OrderBy { get; set; }

		string Name { get; set; }
		string Description { get; set; }
		string Theme { get; set; }
		string CompletionMessage { get; set; }
		int? GoalCountMin { get; set; }
		int? GoalCountMax { get; set; }
		bool? GoalAllowUserGenerated { get; set; }

		string ImageUrl { get; set; }
		DateTime? InactiveDate { get; set; }
		DateTime CreatedDate { get; set; }
		DateTime? ModifiedDate { get; set; }

		List<SessionModel> Sessions { get; set; }
	}
}
