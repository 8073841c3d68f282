/*
 * One tracked result for a user's session group goal. Construction assigns a new identifier and a
 * local-time CreatedDate, which is separate from the nullable TrackingDate.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionGroupGoalHistory : IAuditInfo
    {
        public UserSessionGroupGoalHistory()
        {
            UserSessionGroupGoalHistoryId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid UserSessionGroupGoalHistoryId { get; set; }

        public Guid UserSessionGroupGoalId { get; set; }

        public string GoalResult { get; set; }

        public DateTime? TrackingDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        /// <summary>
        /// Optional link to a SessionContent for this result, a field that UserProgramGoalHistory
        /// does not have.
        /// </summary>
        public Guid? SessionContentId { get; set; }
    }
}
