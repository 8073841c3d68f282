/*
 * Carries a session group's settings: name, description, theme, completion message and action URL,
 * goal limits, image, order and inactive date.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class SessionGroupRequest
    {
		#region Properties
        public string Name { get; set; }

        public string Description { get; set; }

        public string Theme { get; set; }

        public string CompletionMessage { get; set; }

        public string CompletionActionUrl { get; set; }

        /// <summary>
        /// The goal limits and the user-generated flag are nullable, so a request can leave them
        /// unset instead of sending zero or false.
        /// </summary>
        public int? GoalCountMin { get; set; }

        public int? GoalCountMax { get; set; }

        public bool? GoalAllowUserGenerated { get; set; }

        public string ImageUrl { get; set; }

        public int? OrderBy { get; set; }

        public DateTime? InactiveDate { get; set; }
		#endregion
    }
}
