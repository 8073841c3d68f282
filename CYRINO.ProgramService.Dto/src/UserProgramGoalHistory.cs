/*
 * One tracked result for a user's program goal. Construction assigns a new identifier and a
 * local-time CreatedDate, which is separate from the nullable TrackingDate.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserProgramGoalHistory : IAuditInfo
    {
        public UserProgramGoalHistory()
        {
            UserProgramGoalHistoryId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid UserProgramGoalHistoryId { get; set; }

        public Guid UserProgramGoalId { get; set; }

        public string GoalResult { get; set; }

        public DateTime? TrackingDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion
    }
}
