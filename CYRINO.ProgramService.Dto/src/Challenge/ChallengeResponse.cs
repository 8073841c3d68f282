/*
 * Defines three challenge shapes: a full detail view, a list row and a create-or-update request.
 * The detail view nests configuration, products, clubs and audiences as typed objects. The request
 * refers to products and clubs by integer identifiers, and to challenge types and audiences as
 * strings.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto.Challenge
{
	public class ChallengeDetail
	{
		public Guid ProgramId { get; set; }
		public ProgramTypes ProgramType { get; set; }
		public string Name { get; set; }
		public ProgramStates Status { get; set; }
		public DateTimeOffset? StartDate { get; set; }
		public DateTimeOffset? EndDate { get; set; }

		public ChallengeConfig ChallengeConfig { get; set; }
		public ICollection<Product> Products { get; set; }
		public ICollection<Club> Clubs { get; set; }
		public ICollection<Audience> Audiences { get; set; }
	}

	public class ChallengeListResponse
	{
		public Guid ProgramId { get; set; }
		public string Name { get; set; }
		/// <summary>
		/// List rows require start and end dates, whereas the detail view's dates are nullable.
		/// </summary>
		public DateTimeOffset StartDate { get; set; }
		public DateTimeOffset EndDate { get; set; }
		public ProgramStates Status { get; set; }
	}

	public class CreateUpdateChallengeRequest
	{
		/// <summary>
		/// Nullable, unlike the identifiers in the other two shapes.
		/// </summary>
		public Guid? ProgramId { get; set; }
		public string Name { get; set; }
		public ICollection<int> Products { get; set; }
		/// <summary>
		/// The registration window is required, while the transfer window that follows is optional.
		/// </summary>
		public DateTimeOffset RegistrationStartDate { get; set; }
		public DateTimeOffset RegistrationEndDate { get; set; }
		public DateTimeOffset? TransferStartDate { get; set; }
		public DateTimeOffset? TransferEndDate { get; set; }
		public DateTimeOffset StartDate { get; set; }
		public DateTimeOffset EndDate { get; set; }
		public List<string> ChallengeTypes { get; set; }
		public List<string> Audiences { get; set; }
		public bool ClubBased { get; set; }
		/// <summary>
		/// No initializer, so this list, like the others here, is null unless it is sent.
		/// </summary>
		public List<int> ClubIds { get; set; }
	}

}
