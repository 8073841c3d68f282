/*
 * SQLite row for a user's status in one program, mapped from the program service DTO. It is the
 * parent of the user's measures, status history, session content statuses, program goals, session
 * group goals and active session group items. Each child list is a cascading one-to-many relation
 * keyed on the child's UserProgramStatusId column, so SQLiteNetExtensions' recursive reads,
 * inserts and deletes walk these lists together with this row. The DTO constructor fills only the
 * scalar fields and the measures list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using UserProgramStatus = CYRINO.ProgramService.Dto.UserProgramStatus;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserProgramStatus
    {
        /// <summary>
        /// Parameterless constructor used by the SQLite mapper when it creates rows on read; all
        /// child lists stay null.
        /// </summary>
        public DBUserProgramStatus()
        {
        }

        public DBUserProgramStatus(UserProgramStatus userProgramStatus)
        {
            UserProgramStatusId = userProgramStatus.UserProgramStatusId;
            PartyId = userProgramStatus.PartyId;
            PackageId = userProgramStatus.PackageId;
            ProgramId = userProgramStatus.ProgramId;
            CurrentStatus = userProgramStatus.CurrentStatus;
            CreatedDate = userProgramStatus.CreatedDate;
            ModifiedDate = userProgramStatus.ModifiedDate;
            CurrentStatusDate = userProgramStatus.CurrentStatusDate;
            TotalCount = userProgramStatus.TotalCount;
            CompletedCount = userProgramStatus.CompletedCount;
            RemainingCount = userProgramStatus.RemainingCount;
            // Each measure row is given the parent's id so the cascade relation links it back.
            // UserMeasures in the DTO must be non-null, because Select on null throws. The other
            // child lists and LastActivityDate keep their defaults.
            UserMeasures = userProgramStatus.UserMeasures.Select(x => new DBUserMeasure(x)
            {
                UserProgramStatusId = userProgramStatus.UserProgramStatusId
            }).ToList();
        }

        [PrimaryKey]
        public Guid UserProgramStatusId { get; set; }

        public int PartyId { get; set; }

        public int? PackageId { get; set; }

        [ForeignKey(typeof(DBProgram))]
        public Guid ProgramId { get; set; }

        public UserProgramStatus.UserProgramStates CurrentStatus { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public DateTime CurrentStatusDate { get; set; }

        public int TotalCount { get; set; }

        public int CompletedCount { get; set; }

        public int RemainingCount { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public List<DBUserMeasure> UserMeasures { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public virtual List<DBUserProgramStatusHistory> UserProgramStatusHistory { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public virtual List<DBUserSessionContentStatus> SessionContentStatuses { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public virtual List<DBUserProgramGoal> UserProgramGoals { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public virtual List<DBUserSessionGroupGoal> UserSessionGroupGoals { get; set; }

        [OneToMany("UserProgramStatusId", CascadeOperations = CascadeOperation.All)]
        public virtual List<DBActiveSessionGroupItem> ActiveSessionGroupItems { get; set; }

        /// <summary>
        /// Not filled from the DTO, so it is null on a newly mapped row.
        /// </summary>
        public DateTime? LastActivityDate { get; set; }
    }
}
