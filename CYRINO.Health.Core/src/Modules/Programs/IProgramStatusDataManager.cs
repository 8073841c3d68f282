/*
 * Declares the manager of one user program status, identified by UserProgramStatusId and tied to a
 * member local state. Asynchronous calls prepare the program against a server modified date, start
 * and complete it, and synchronize the status. Content, goal, measurement and activity updates are
 * synchronous, and several return new ids. Workout selection and cancellation hooks link tasks to
 * workouts, and OnStatusDetailsChangedEvent is declared for listeners of status detail changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Programs
{
    public interface IProgramStatusDataManager
    {
        int DataManagerHashCode { get; }
        IMemberLocalState MemberLocalState { get; }
        bool IsStatusExpired { get; }
        Guid UserProgramStatusId { get; }

        /// <summary>
        /// Takes the same nullable modified date as NeedsToBePrepared.
        /// </summary>
        Task<ResponseWrapper<bool>> PrepareProgramAsync(DateTime? netProgramModifiedDate, System.Threading.CancellationToken token);

        Task<NetworkStatus> SyncronizeStatusAsync();

        Task<ResponseWrapper<bool>> StartProgramAsync();

        /// <summary>
        /// Returns a bare Guid rather than a ResponseWrapper, unlike StartProgramAsync.
        /// </summary>
        Task<Guid> CompleteProgramAsync();

        DBActiveSessionGroupItem GetActiveSessionGroupItem(Guid sessionGroupId);

        void UpdateActiveSessionContentId(Guid sessionGroupId, Guid sessionContentId, ActiveSessionGroupItemState state);

        void SaveMeasure(MeasurementType type, string measureValue);

        DBUserProgramStatus GetUserProgramStatus();
        /// <summary>
        /// Start and complete both take an optional string dictionary of metadata, null by default.
        /// </summary>
        Guid StartContent(Guid sessionId, Guid sessionContentId, Dictionary<string, string> metadata = null);
        Guid CompleteContent(Guid sessionContentId, Dictionary<string, string> metaData = null);

        Guid CreateProgramGoal(Guid? programGoalSetId, Guid sessionContentId, string goalText);
        void EditProgramGoal(DBUserProgramGoal programGoal);

        Guid AddUserSessionGroupGoal(Guid sessionGroupId, string goalText, Guid? sessionGroupGoalSetId, Guid sessionContentId);
        Guid TrackUserSessionGroupGoal(Guid sessionId, Guid sessionContentId, bool result);
        void UpdateProgramLastActivityTime();
        /// <summary>
        /// Generic over any IWorkoutResult: it takes a list of session content statuses and returns
        /// a list of T.
        /// </summary>
        Task<List<T>> GetWorkoutResultsForTasksAsync<T>(List<DBUserSessionContentStatus> userSessionContentStatuses) where T : IWorkoutResult;

        void OnWorkoutForTaskSelected(Guid sessionId, Guid sessionContentId, int workoutTemplateId);
        void OnWorkoutForTaskCanceled();
        bool NeedsToBePrepared(DateTime? netProgramModifiedDate);
        /// <summary>
        /// netStatusHistory defaults to null, so callers may request details without a server
        /// history.
        /// </summary>
        IUserProgramStatusDetailsModel GetStatusDetails(List<UserProgramStatusHistoryModel> netStatusHistory = null);
        event EventHandler OnStatusDetailsChangedEvent;


    }
}
