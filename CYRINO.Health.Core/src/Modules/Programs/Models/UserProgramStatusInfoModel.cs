/*
 * Summarizes a user's enrollment in a program, built from either the database status or the
 * service DTO together with the program's info model. Construction copies the stored history and
 * then appends the current status with its date, so the history list is never empty afterwards.
 * CurrentStatus is the highest ProgramStatus value in the history, so it follows the enum's
 * declaration order, not dates. MergeStatusHistory adds only statuses not yet present, while
 * OnNewStatus replaces an existing entry when the new one is later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    internal class UserProgramStatusInfoModel : IUserProgramStatusInfoModel
    {
        #region Properties
        public Guid UserProgramStatusId { get; set; }
        public int PartyId { get; set; }
        public int? PackageId { get; set; }
        public Guid ProgramId { get; set; }

        public List<UserProgramStatusHistoryModel> StatusHistory { get; set; }
        /// <summary>
        /// Falls back to Purchased when the history is null or holds only null entries. Max
        /// compares enum values, so entries for Purchased and Started give whichever of the two
        /// ProgramStatus declares later, whatever their dates.
        /// </summary>
        public ProgramStatus CurrentStatus => StatusHistory != null && StatusHistory.Any(s => s != null) ? StatusHistory.Max(sh => sh.Status) : ProgramStatus.Purchased;

        public IProgramInfoModel Program { get; set; }

        public DateTime? LastActivityDate { get; set; }

        public bool CanBeStarted
        {
            get
            {
                var status = CurrentStatus;

                // False while the program is Expired, Started or Enrolled; every other status,
                // including any value not listed, allows starting.
                switch (status)
                {
                    case ProgramStatus.Expired:
                    case ProgramStatus.Started:
                    case ProgramStatus.Enrolled:
                        return false;
                    case ProgramStatus.Purchased:
                    case ProgramStatus.Undefined:
                    case ProgramStatus.Cancelled:
                    case ProgramStatus.Completed:
                    default: return true;
                }
            }
        }

        /// <summary>
        /// Takes the first Started entry in list order, so with duplicate entries the one added
        /// first wins, not necessarily the one with the earliest date.
        /// </summary>
        public DateTime? StartedDateTime => StatusHistory?.FirstOrDefault(h => h.Status == ProgramStatus.Started)?.HistoryDateTime;
        public DateTime? CompletedDateTime => StatusHistory?.FirstOrDefault(h => h.Status == ProgramStatus.Completed)?.HistoryDateTime;
        #endregion

        public UserProgramStatusInfoModel(DBUserProgramStatus dbStatus, IProgramInfoModel programInfo)
        {
            UserProgramStatusId = dbStatus.UserProgramStatusId;
            PartyId = dbStatus.PartyId;
            PackageId = dbStatus.PackageId;
            ProgramId = dbStatus.ProgramId;
            // A null history on the entity becomes an empty list, so the Add below always has a
            // list to append to.
            StatusHistory = dbStatus.UserProgramStatusHistory?.Select(sh => new UserProgramStatusHistoryModel(sh)).ToList() ?? new List<UserProgramStatusHistoryModel>();
            // The current status is appended as its own entry and may duplicate a status already
            // in the history.
            StatusHistory.Add(new UserProgramStatusHistoryModel(dbStatus.CurrentStatus.ToProgramStatus(), dbStatus.CurrentStatusDate));

            Program = programInfo;
        }

        public UserProgramStatusInfoModel(CYRINO.ProgramService.Dto.UserProgramStatus netStatus, IProgramInfoModel programInfo)
        {
            UserProgramStatusId = netStatus.UserProgramStatusId;
            PartyId = netStatus.PartyId;
            PackageId = netStatus.PackageId;
            ProgramId = netStatus.ProgramId;
            // Same steps as the database constructor, applied to the service DTO.
            StatusHistory = netStatus.UserProgramStatusHistory?.Select(sh => new UserProgramStatusHistoryModel(sh)).ToList() ?? new List<UserProgramStatusHistoryModel>();
            StatusHistory.Add(new UserProgramStatusHistoryModel(netStatus.CurrentStatus.ToProgramStatus(), netStatus.CurrentStatusDate));
               
            Program = programInfo;
        }

        public void MergeStatusHistory(List<DBUserProgramStatusHistory> statusHistory)
        {
            // A null list is ignored; otherwise each entity is converted and merged by the
            // overload below.
            if (statusHistory != null)
            {
                MergeStatusHistory(statusHistory.Select(sh => new UserProgramStatusHistoryModel(sh)).ToList());
            }
        }

        public void MergeStatusHistory(List<UserProgramStatusHistoryModel> statusHistory)
        {
            foreach (var userProgramStatusHistory in statusHistory)
            {
                // Deduplicates by status only, so an incoming entry whose status already exists is
                // dropped even if its date differs. Example: an existing Started at 9:00 and an
                // incoming Started at 10:00 keeps 9:00.
                if (StatusHistory.Any(sh => sh.Status == userProgramStatusHistory.Status) == false)
                {
                    StatusHistory.Add(userProgramStatusHistory);
                }
            }
        }

        public void OnNewStatus(DBUserProgramStatusHistory newStatus)
        {
            if (newStatus == null) return;
            // Works on a copy and assigns it back at the end, so the list object exposed before
            // the call is not modified.
            var statusHistory = StatusHistory.ToList();
            var existingStatus = statusHistory.FirstOrDefault(s => s.Status == newStatus.HistoryStatus.ToProgramStatus());

            if (existingStatus == null)
            {
                statusHistory.Add(new UserProgramStatusHistoryModel(newStatus));
            }
            else
            {
                // An existing entry is replaced only by a strictly later date; an equal or earlier
                // date is ignored.
                if (existingStatus.HistoryDateTime < newStatus.HistoryStatusDate)
                {
                    // Remove then Add moves that status to the end of the list.
                    statusHistory.Remove(existingStatus);
                    statusHistory.Add(new UserProgramStatusHistoryModel(newStatus));
                }
            }

            StatusHistory = statusHistory;
        }
    }
}
