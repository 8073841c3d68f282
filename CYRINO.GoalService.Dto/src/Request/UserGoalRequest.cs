/*
 * Incoming user goal payload for one party. The only constructor takes the party id, draws a
 * GuidComb UserGoalId and marks the goal active. ParentGoalId, the dates and MetaData stay null
 * until set. Unlike UserGoal, it has no ParentGoalSource, no OrderBy and no audit dates.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Request
{
    public class UserGoalRequest
    {
        public UserGoalRequest(int partyId)
        {
            PartyId = partyId;
            UserGoalId = GuidComb.GenerateComb();
            IsActive = true;
        }

        public Guid UserGoalId { get; set; }
        public int PartyId { get; set; }
        public Guid? ParentGoalId { get; set; }
        public GoalType GoalType { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public string Category { get; set; }
        public bool IsActive { get; set; }
        public string GoalText { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
