/*
 * Defines two response shapes: goal settings that mirror GoalRequest, and a program's coaching
 * contact and display details.
 */
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class GoalResponse
    {
        public bool? IsRequired { get; set; }

        public int GoalCountMin { get; set; }

        public int GoalCountMax { get; set; }

        public bool? AllowUserGeneratedGoals { get; set; }

        /// <summary>
        /// Starts as an empty list, so a response with no goals holds an empty collection rather
        /// than null.
        /// </summary>
        public ICollection<GoalOptions> Goals { get; set; } = new List<GoalOptions>();
    }

	public class ProgramCoachingInformation
	{
		/// <summary>
		/// Nullable, so an unset value stays distinct from an explicit false.
		/// </summary>
		public bool? CoachingEnabled { get; set; }
		public string CoachingPhoneNumber { get; set; }
		public string CoachingEmail { get; set; }
		public string CoachingImageUrl { get; set; }
		public string CoachingName { get; set; }
		public string CoachingHeading { get; set; }
		public string CoachingText { get; set; }
	}
}
