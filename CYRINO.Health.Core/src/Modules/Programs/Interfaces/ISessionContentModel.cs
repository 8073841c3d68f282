/*
 * Contract for one item of session content. It holds ids that link the item to its session,
 * session group and program, and also carries its type, category, texts, URI, prompts, ordering,
 * duration, help text and lifecycle dates.
 */
using CYRINO.ProgramService.Dto;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	public interface ISessionContentModel
	{
		Guid SessionContentId { get; set; }

		Guid SessionId { get; set; }

		Guid SessionGroupId { get; set; }

		ContentType ContentType { get; set; }

		string ContentCategory { get; set; }

		string ContentName { get; set; }

		string ContentDescription { get; set; }

		string ContentUri { get; set; }

		string PostActionPrompt { get; set; }

		string PostActionCheer { get; set; }

		int? OrderBy { get; set; }

		DurationInterval DurationInterval { get; set; }

		int? DurationValue { get; set; }

		DateTime? InactiveDate { get; set; }

		DateTime CreatedDate { get; set; }

		DateTime? ModifiedDate { get; set; }
		Guid ProgramId { get; set; }

		/// <summary>
		/// Only Title is read-only here, and every other member has a setter.
		/// </summary>
		string Title { get; }
		string ContentHelp { get; set; }
	}
}
