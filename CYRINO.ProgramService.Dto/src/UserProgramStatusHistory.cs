/*
 * One entry in a user's program state history. Construction assigns a new identifier and a
 * local-time CreatedDate, while HistoryStatusDate must be set by the caller.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserProgramStatusHistory : IAuditInfo
    {
        public UserProgramStatusHistory()
        {
            UserProgramStatusHistoryId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
        }

        public Guid UserProgramStatusHistoryId { get; set; }

        public Guid UserProgramStatusId { get; set; }

        public DateTime HistoryStatusDate { get; set; }

        #region IAuditInfo
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        #endregion

        /// <summary>
        /// Reuses the nested UserProgramStates enum, so a new entry reads Purchased until set.
        /// </summary>
        public UserProgramStatus.UserProgramStates HistoryStatus { get; set; }
    }
}
