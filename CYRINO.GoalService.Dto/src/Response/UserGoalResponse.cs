/*
 * Outgoing view of a user goal, with its tracking entries held as UserGoalTrackingResponse items.
 * The constructor only creates GoalTrackingHistory, as an empty list. MetaData starts null, and
 * UserGoalId keeps its default until set. It leaves out the OrderBy, ParentGoalSource and audit
 * dates that UserGoal holds.
 */
using System;
using System.Collections.Generic;
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Model;

namespace CYRINO.GoalService.Dto.Response
{
    public class UserGoalResponse
    {
        public UserGoalResponse()
        {
            GoalTrackingHistory = new List<UserGoalTrackingResponse>();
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

        public ICollection<UserGoalTrackingResponse> GoalTrackingHistory { get; set; }
    }
}
