/*
 * Incoming change to a user's program goal. Nothing is generated here, so the ids are null and
 * UpdateDate is DateTime.MinValue unless they are sent.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public class UserProgramGoalRequest
    {
        public Guid? UserProgramGoalId { get; set; }

        public Guid? ProgramGoalSetId { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        public DateTime UpdateDate { get; set; }

        public Guid? SessionContentId { get; set; }
    }
}
