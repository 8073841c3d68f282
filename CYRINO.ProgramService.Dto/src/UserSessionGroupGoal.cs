/*
 * A goal a user set for one session group within an enrollment, with its text, order and result
 * history. Construction assigns a new identifier and an empty history list. No CreatedDate is set,
 * because this type has no audit fields.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionGroupGoal
    {
        public UserSessionGroupGoal()
        {
            UserSessionGroupGoalId = GuidComb.GenerateComb();
            GoalHistory = new List<UserSessionGroupGoalHistory>();
        }

        public Guid UserSessionGroupGoalId { get; set; }

        public Guid SessionGroupId { get; set; }

        public Guid UserProgramStatusId { get; set; }

        /// <summary>
        /// Nullable, so it is null when no SessionGroupGoalSet is linked.
        /// </summary>
        public Guid? SessionGroupGoalSetId { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        public virtual ICollection<UserSessionGroupGoalHistory> GoalHistory { get; set; }
    }
}
