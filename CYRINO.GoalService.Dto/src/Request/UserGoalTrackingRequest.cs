/*
 * Incoming tracking entry naming a user goal and party, with a result string and an optional date.
 * The constructor supplies a GuidComb entry id and empty metadata. Unlike UserGoalTrackingHistory,
 * it has no audit dates.
 */
using CYRINO.GoalService.Dto.Model;
using CYRINO.GoalService.Dto.Utilities;
using System;
using System.Collections.Generic;

namespace CYRINO.GoalService.Dto.Request
{
    public class UserGoalTrackingRequest
    {
        public UserGoalTrackingRequest()
        {
            UserGoalTrackingHistoryId = GuidComb.GenerateComb();
            MetaData = new List<MetaData>();
        }

        public Guid UserGoalTrackingHistoryId { get; set; }
        public Guid UserGoalId { get; set; }
        public int PartyId { get; set; }
        public string GoalResult { get; set; }
        public DateTimeOffset? TrackingDate { get; set; }
        public ICollection<MetaData> MetaData { get; set; }
    }
}
