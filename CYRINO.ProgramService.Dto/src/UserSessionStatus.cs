/*
 * A user's progress for one session, keyed by enrollment, group and session ids, with counts and
 * per-content statuses. A new instance starts NotStarted, with zero counts and an empty content
 * status list.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionStatus
    {
        public enum SessionStatus
        {
            NotStarted,
            InProgress,
            Completed
        }

        public UserSessionStatus()
        {
            Status = SessionStatus.NotStarted;
            UserSessionContentStatuses = new List<UserSessionContentStatus>();
        }

        /// <summary>
        /// These three ids are the only link back to the enrollment and group, since the object
        /// holds no reference to its parent UserSessionGroupStatus.
        /// </summary>
        public Guid UserProgramStatusId { get; set; }
        public Guid SessionGroupId { get; set; }
        public Guid SessionId { get; set; }

        public SessionStatus Status { get; set; }

        public int TotalCount { get; set; }

        public int CompletedCount { get; set; }

        public int RemainingCount { get; set; }

        public virtual ICollection<UserSessionContentStatus> UserSessionContentStatuses { get; set; }
    }
}
