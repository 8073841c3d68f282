/*
 * A goal a user has chosen within a program enrollment, tied to UserProgramStatusId, with its
 * text, order and result history. Construction assigns a new identifier and an empty history list.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserProgramGoal
    {
        public UserProgramGoal()
        {
            UserProgramGoalId = GuidComb.GenerateComb();
            GoalHistory = new List<UserProgramGoalHistory>();
        }

        public Guid UserProgramGoalId { get; set; }

        public Guid UserProgramStatusId { get; set; }

        /// <summary>
        /// Nullable, so it is null when no ProgramGoalSet is linked.
        /// </summary>
        public Guid? ProgramGoalSetId { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        public Guid? SessionContentId { get; set; }

        public virtual ICollection<UserProgramGoalHistory> GoalHistory { get; set; }
    }
}
