/*
 * Pairs a ProgramStatus with the time it was reached. The pair is built directly, from the
 * database history entity, or from the service DTO history. ProgramStatusExtension converts the
 * service's UserProgramStates into the app's ProgramStatus, falling back to Undefined for any
 * state not listed.
 */
using System;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using NDbUserProgramStatusHistory = CYRINO.ProgramService.Dto.UserProgramStatusHistory;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public class UserProgramStatusHistoryModel
    {
        public ProgramStatus Status { get; set; }
        public DateTime HistoryDateTime { get; set; }

        /// <summary>
        /// Used for entries not backed by a history record, such as the current status that
        /// UserProgramStatusInfoModel appends.
        /// </summary>
        public UserProgramStatusHistoryModel(ProgramStatus status, DateTime dateTime)
        {
            Status = status;
            HistoryDateTime = dateTime;
        }

        public UserProgramStatusHistoryModel(DBUserProgramStatusHistory dbHistory)
        {
            Status = dbHistory.HistoryStatus.ToProgramStatus();
            HistoryDateTime = dbHistory.HistoryStatusDate;
        }

        /// <summary>
        /// Takes the service DTO history type through the NDbUserProgramStatusHistory alias,
        /// converting its state with ToProgramStatus.
        /// </summary>
        public UserProgramStatusHistoryModel(NDbUserProgramStatusHistory netHistory)
        {
            Status = netHistory.HistoryStatus.ToProgramStatus();
            HistoryDateTime = netHistory.HistoryStatusDate;
        }
    }

    public static class ProgramStatusExtension
    {
        /// <summary>
        /// The six service states map one to one onto ProgramStatus members of the same name.
        /// </summary>
        public static ProgramStatus ToProgramStatus(this CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates userState)
        {
            switch (userState)
            {
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Purchased: return ProgramStatus.Purchased;
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Enrolled: return ProgramStatus.Enrolled;
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Started: return ProgramStatus.Started;
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Cancelled: return ProgramStatus.Cancelled;
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Completed: return ProgramStatus.Completed;
                case CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates.Expired: return ProgramStatus.Expired;
                // Any value outside the six listed states maps to Undefined instead of throwing.
                default: return ProgramStatus.Undefined;
            }
        }
    }
}
