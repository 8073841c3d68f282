/*
 * Carries goal settings: nullable required and user-generated flags, minimum and maximum goal
 * counts, and the goal options.
 */
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class GoalRequest
    {
        public bool? IsRequired { get; set; }

        public int GoalCountMin { get; set; }

        public int GoalCountMax { get; set; }

        public bool? AllowUserGeneratedGoals { get; set; }

        /// <summary>
        /// No initializer, so this is null unless the sender supplies it.
        /// </summary>
        public ICollection<GoalOptions> Goals { get; set; }
    }

}
