/*
 * SQLite row for one tracked result of a user session group goal. It is linked to the goal by
 * UserSessionGroupGoalId and mapped from the program service DTO, which marks the row as
 * synchronized.
 */
using System;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserSessionGroupGoalHistory
    {
        public DBUserSessionGroupGoalHistory()
        {
        }

        public DBUserSessionGroupGoalHistory(UserSessionGroupGoalHistory groupGoalHistory)
        {
            UserSessionGroupGoalHistoryId = groupGoalHistory.UserSessionGroupGoalHistoryId;
            UserSessionGroupGoalId = groupGoalHistory.UserSessionGroupGoalId;
            GoalResult = groupGoalHistory.GoalResult;
            TrackingDate = groupGoalHistory.TrackingDate;
            CreatedDate = groupGoalHistory.CreatedDate;
            ModifiedDate = groupGoalHistory.ModifiedDate;
            IsSynchronized = true;

            // SessionContentId is not nullable here, so when the DTO carries none, the property
            // keeps its default value instead of null.
            if (groupGoalHistory.SessionContentId != null)
            {
                SessionContentId = groupGoalHistory.SessionContentId.Value;
            }
        }

        [PrimaryKey]
        public Guid UserSessionGroupGoalHistoryId { get; set; }

        [ForeignKey(typeof(DBUserSessionGroupGoal))]
        public Guid UserSessionGroupGoalId { get; set; }

        public string GoalResult { get; set; }

        public DateTime? TrackingDate { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public bool IsSynchronized { get; set; }

        /// <summary>
        /// Set only by the DTO constructor, and only when the source has a value.
        /// </summary>
        public Guid SessionContentId { get; set; }
    }
}
