/*
 * One party's copy of a goal, with an active flag, ordering, schedule dates, an optional parent
 * link and tracking history. The constructor fixes the party, draws a GuidComb id, stamps
 * CreatedDate, and starts the goal active with no parent and an empty history. MetaData is left
 * null until assigned.
 */
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Interfaces;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Model
{
    public class UserGoal : IAuditInfo
    {
        public UserGoal(int partyId)
        {
            PartyId = partyId;
            UserGoalId = GuidComb.GenerateComb();
            // Local time from DateTime.Now rather than UTC, while StartDate and EndDate are
            // offsets that carry their own zone.
            CreatedDate = DateTime.Now;
            IsActive = true;
            ParentGoalId = null;
            GoalTrackingHistory = new List<UserGoalTrackingHistory>();
        }

        public Guid UserGoalId { get; set; }

        public int PartyId { get; set; }

        public GoalType GoalType { get; set; }

        public TargetSystem TargetSystem { get; set; }

        public string Category { get; set; }

        public bool IsActive { get; set; }

        public string GoalText { get; set; }

        public int? OrderBy { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTimeOffset? StartDate { get; set; }

        public DateTimeOffset? EndDate { get; set; }

        public Guid? ParentGoalId { get; set; }

        public ParentGoalSource? ParentGoalSource { get; set; }

        public ICollection<MetaData> MetaData { get; set; }

        public ICollection<UserGoalTrackingHistory> GoalTrackingHistory { get; set; }
    }
}
