/*
 * SQLite row for one entry in a user program status's history. It is linked to its
 * DBUserProgramStatus by UserProgramStatusId and mapped from the program service DTO.
 */
using System;
using CYRINO.ProgramService.Dto;
using SQLite;
using SQLiteNetExtensions.Attributes;
using UserProgramStatus = CYRINO.ProgramService.Dto.UserProgramStatus;

namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses
{
    public class DBUserProgramStatusHistory
    {
        public DBUserProgramStatusHistory()
        {
            
        }
        public DBUserProgramStatusHistory(UserProgramStatusHistory status)
        {
            UserProgramStatusId = status.UserProgramStatusId;
            UserProgramStatusHistoryId = status.UserProgramStatusHistoryId;
            HistoryStatusDate = status.HistoryStatusDate;
            CreatedDate = status.CreatedDate;
            ModifiedDate = status.ModifiedDate;
            HistoryStatus = status.HistoryStatus;
            // Rows built from the DTO count as already synchronized; the parameterless constructor
            // leaves IsSynchronized at false.
            IsSynchronized = true;

        }

        [PrimaryKey]
        public Guid UserProgramStatusHistoryId { get; set; }

        /// <summary>
        /// This key places the entry in its parent's cascading UserProgramStatusHistory list.
        /// </summary>
        [ForeignKey(typeof(DBUserProgramStatus))]
        public Guid UserProgramStatusId { get; set; }
        
        public DateTime HistoryStatusDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public UserProgramStatus.UserProgramStates HistoryStatus { get; set; }
        public bool IsSynchronized { get; set; }
    }
}
