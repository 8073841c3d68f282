/*
 * Describes one goal choice: its identifier, goal and reason wording, an optional required flag
 * and an optional inactive date.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
	public class GoalOptions
	{
		public Guid GoalId { get; set; }
		public string GoalText { get; set; }
		public string ReasonText { get; set; }
		public bool? IsRequired { get; set; }
		public DateTime? InactiveDate { get; set; }
	}
}
