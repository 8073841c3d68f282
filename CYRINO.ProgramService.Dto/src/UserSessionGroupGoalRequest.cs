/*
 * Incoming change to a user's session group goal. Unlike UserProgramGoalRequest it has no
 * SessionContentId, and UpdateDate is DateTime.MinValue unless sent.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionGroupGoalRequest
    {
        public Guid? UserSessionGroupGoalId { get; set; }

        public Guid? SessionGroupGoalSetId { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
