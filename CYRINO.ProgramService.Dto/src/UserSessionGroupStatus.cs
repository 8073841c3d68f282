/*
 * A user's progress for one session group in an enrollment, holding counts and per-session
 * statuses. A new instance starts NotStarted, with zero counts and an empty session list.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto
{
    public class UserSessionGroupStatus
    {
        /// <summary>
        /// NotStarted is the zero value, so it would be the default even without the constructor's
        /// assignment.
        /// </summary>
        public enum SessionGroupStatus
        {
            NotStarted,
            InProgress,
            Completed
        }

        public UserSessionGroupStatus()
        {
            Status = SessionGroupStatus.NotStarted;
            UserSessionStatuses = new List<UserSessionStatus>();
        }

        public Guid UserProgramStatusId { get; set; }
        public Guid SessionGroupId { get; set; }

        public SessionGroupStatus Status { get; set; }

        /// <summary>
        /// The three counts are plain fields, and nothing here keeps RemainingCount equal to
        /// TotalCount minus CompletedCount.
        /// </summary>
        public int TotalCount { get; set; }

        public int CompletedCount { get; set; }

        public int RemainingCount { get; set; }

        public ICollection<UserSessionStatus> UserSessionStatuses { get; set; }
    }
}
