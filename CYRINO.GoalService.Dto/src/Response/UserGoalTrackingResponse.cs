/*
 * Outgoing tracking entry with the same identifying and result fields as UserGoalTrackingRequest;
 * with no constructor, MetaData starts null.
 */
using System;
using System.Collections.Generic;
using CYRINO.GoalService.Dto.Model;

namespace CYRINO.GoalService.Dto.Response
{
    public class UserGoalTrackingResponse
    {
        public Guid UserGoalTrackingHistoryId { get; set; }
        public Guid UserGoalId { get; set; }
        public int PartyId { get; set; }
        public string GoalResult { get; set; }
        public DateTimeOffset? TrackingDate { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
