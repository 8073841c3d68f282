/*
 * Extends the status info model with the user's measures, content statuses and goals copied from
 * the database status, and with the full program details. On construction it computes overall
 * completion progress by summing per-group progress over every session group of the program. Group
 * progress counts the group's content whose type is not NoContent, and how many of those have a
 * status with a completion date. GetStatusesForGroup and GetSessionGroupCompletionProgress can
 * also be called later for a single group.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    internal class UserProgramStatusDetailsModel : UserProgramStatusInfoModel, IUserProgramStatusDetailsModel
    {
        public IProgramDetailsModel Program { get; set; }
        /// <summary>
        /// Computed once in the constructor; later changes to SessionContentStatuses or Program do
        /// not update it.
        /// </summary>
        public ProgressStatus CompletionProgress { get; }

        public List<DBUserMeasure> UserMeasures { get; set; }
        public List<DBUserSessionContentStatus> SessionContentStatuses { get; set; }
        public List<DBUserProgramGoal> UserProgramGoals { get; set; }
        public List<DBUserSessionGroupGoal> UserSessionGroupGoals { get; set; }

        public UserProgramStatusDetailsModel(DBUserProgramStatus dbStatus, IProgramDetailsModel programDetails)
            : base(dbStatus, programDetails)
        {
            UserMeasures = dbStatus.UserMeasures.ToList();
            SessionContentStatuses = dbStatus.SessionContentStatuses.ToList();
            UserProgramGoals = dbStatus.UserProgramGoals.ToList();
            UserSessionGroupGoals = dbStatus.UserSessionGroupGoals.ToList();

            // This Program hides the base property of the same name, so it is set here separately;
            // it must come before the progress calculation below, which reads
            // Program.SessionGroups.
            Program = programDetails;
            // The base constructor does not copy LastActivityDate, so it is filled in here.
            LastActivityDate = dbStatus.LastActivityDate;

            CompletionProgress = GetProgramCompletionProgress();
        }

        public List<DBUserSessionContentStatus> GetStatusesForGroup(System.Guid sessionGroupId)
        {
            var sessionContents = new List<DBUserSessionContentStatus>();
            var sessionGroup = Program.SessionGroups.FirstOrDefault(sg => sg.SessionGroupId == sessionGroupId);

            // An unknown group id yields an empty list.
            if (sessionGroup == null)
                return sessionContents;

            // Keeps statuses whose SessionId belongs to any session of the group; matching is by
            // session, not by content id.
            sessionContents = SessionContentStatuses.FindAll(sc => sessionGroup.Sessions.Any(session => session.SessionId == sc.SessionId));

            return sessionContents;
        }

        /// <summary>
        /// TotalCount counts only completable content in the group, and CompletedCount only the
        /// completed statuses of that content. Example: 4 tasks plus 1 biometric record, with
        /// all 5 completed, gives 4 of 4.
        /// </summary>
        public ProgressStatus GetSessionGroupCompletionProgress(System.Guid sessionGroupId)
        {
            var progress = new ProgressStatus();
            var sessionGroup = Program.SessionGroups.FirstOrDefault(sg => sg.SessionGroupId == sessionGroupId);
            if (sessionGroup == null)
                return progress;

            // Deferred query, evaluated again for each status tested in the FindAll below.
            var sessionIds = sessionGroup.Sessions.Select(s => s.SessionId);
            var sessionContents = sessionGroup.Sessions.SelectMany(s => s.SessionContent).Where(sc => IsCompletableTask(sc.ContentType)).ToList();
            var sessionContentStatuses = SessionContentStatuses.FindAll(s => sessionIds.Any(sid => sid == s.SessionId));

            progress.TotalCount = sessionContents.Count;
            // A status counts only when it has a CompletionDate and its content is among the
            // completable items. Example: 3 completable items, with 2 dated statuses and 1
            // undated, gives 2 of 3.
            progress.CompletedCount = sessionContentStatuses.Count(cs => cs.CompletionDate.HasValue && sessionContents.Any(sc => sc.SessionContentId == cs.SessionContentId));

            return progress;
        }

        private static bool IsCompletableTask(ContentType contentType)
        {
            // Only NoContent is excluded; every other content type counts toward progress.
            if (contentType == ContentType.NoContent)
                return false;
            return true;
        }

        private ProgressStatus GetProgramCompletionProgress()
        {
            var progress = new ProgressStatus();

            // Example: groups at 2 of 4 and 1 of 3 sum to 3 of 7.
            var groupProgress = Program.SessionGroups.Select(sg => GetSessionGroupCompletionProgress(sg.SessionGroupId)).ToList();
            progress.TotalCount = groupProgress.Sum(sgp => sgp.TotalCount);
            progress.CompletedCount = groupProgress.Sum(sgp => sgp.CompletedCount);

            return progress;
        }
    }
}
