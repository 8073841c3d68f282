/*
 * A user's enrollment in one program: its current state and date, its progress counts, and the
 * per-user goals, measures, session group statuses and content statuses that hang off it. The
 * constructor assigns a new identifier and a local-time CreatedDate and creates every child list,
 * so none of them starts null.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class UserProgramStatus: IAuditInfo
    {
        /// <summary>
        /// Members take their declaration order, Purchased = 0 through Expired = 5. Reordering or
        /// inserting members changes the number each name maps to.
        /// </summary>
        public enum UserProgramStates
        {
            Purchased,
            Enrolled,
            Started,
            Cancelled,
            Completed,
            Expired
        }

        public UserProgramStatus()
        {
            UserProgramStatusId = GuidComb.GenerateComb();
            CreatedDate = DateTime.Now;
            UserProgramStatusHistory = new List<UserProgramStatusHistory>();
            UserProgramGoals = new List<UserProgramGoal>();
            UserMeasures = new List<UserMeasure>();
            UserSessionGroupGoals = new List<UserSessionGroupGoal>();
            SessionGroupStatuses = new List<UserSessionGroupStatus>();
            SessionContentStatuses = new List<UserSessionContentStatus>();
        }

        public Guid UserProgramStatusId { get; set; }

        public int PartyId { get; set; }

        public int? PackageId { get; set; }

        public Guid ProgramId { get; set; }

        /// <summary>
        /// Not set by the constructor, so a new status reads Purchased, the zero value, until
        /// assigned.
        /// </summary>
        public UserProgramStates CurrentStatus { get; set; }

        public DateTime CurrentStatusDate { get; set; }

        /// <summary>
        /// The counts and ProgramPercentComplete are stored independently. The class does not
        /// compute one from another, so whatever updates them must keep them consistent.
        /// </summary>
        public int TotalCount { get; set; }

        public int CompletedCount { get; set; }

        public int RemainingCount { get; set; }

        public int ProgramPercentComplete { get; set; }

        /// <summary>
        /// These two properties satisfy IAuditInfo without the region marker used in the other
        /// types.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public bool HasHealthAssessment { get; set; }

        public virtual ICollection<UserProgramStatusHistory> UserProgramStatusHistory { get; set; }

        public virtual ICollection<UserProgramGoal> UserProgramGoals { get; set; }

        public virtual ICollection<UserMeasure> UserMeasures { get; set; }

        public virtual ICollection<UserSessionGroupGoal> UserSessionGroupGoals { get; set; }

        public virtual ICollection<UserSessionContentStatus> SessionContentStatuses { get; set; }

        public virtual ICollection<UserSessionGroupStatus> SessionGroupStatuses { get; set; }
    }
}
