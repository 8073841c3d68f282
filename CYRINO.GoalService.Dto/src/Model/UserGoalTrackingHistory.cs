/*
 * One tracking entry that records a result string for a user goal and party at an optional
 * tracking date. The constructor gives it a GuidComb id, an empty metadata list and a local-time
 * CreatedDate. ModifiedDate stays null until set.
 */
using CYRINO.GoalService.Dto.Interfaces;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Model
{
    public class UserGoalTrackingHistory : IAuditInfo
    {
        public UserGoalTrackingHistory()
        {
            UserGoalTrackingHistoryId = GuidComb.GenerateComb();
            MetaData = new List<MetaData>();
            CreatedDate = DateTime.Now;
        }

        public Guid UserGoalTrackingHistoryId { get; set; }
        public Guid UserGoalId { get; set; }
        public int PartyId { get; set; }
        public string GoalResult { get; set; }
        public DateTimeOffset? TrackingDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
