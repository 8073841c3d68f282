/*
 * Stores a member's progress in one program, copied from the network user program together with
 * the owning party id.
 */
using System;

using CYRINO.Health.Core.Services.Membership;
using CYRINO.ProgramService.Dto;

using SQLite;

using SQLiteNetExtensions.Attributes;

using CoreUserProgram = CYRINO.Health.Core.Entity.Net.UserProgram;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBUserProgram : IUserProgram
    {
        public DBUserProgram()
        {
        }

        public DBUserProgram(CoreUserProgram program, int partyId)
        {
            ProgramId = program.ProgramId;
            PartyId = partyId;
            UserProgramStatusId = program.UserProgramStatusId;
            Status = program.Status;
            // Percent complete is copied as given, with no range check.
            PercentComplete = program.PercentComplete;
        }

        //IUserProgram properties
        public Guid ProgramId { get; set; }

        [ForeignKey(typeof(DBMember))]
        public int PartyId { get; set; }

        /// <summary>
        /// The key is the status id, not ProgramId, so rows are matched by status record and
        /// ProgramId can repeat across rows.
        /// </summary>
        [PrimaryKey]
        public Guid UserProgramStatusId { get; set; }

        public UserProgramStatus.UserProgramStates Status { get; set; }

        public int PercentComplete { get; set; }
    }
}
