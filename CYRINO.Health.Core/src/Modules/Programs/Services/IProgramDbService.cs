/*
 * Local database contract for programs and a user's progress in them. It saves program data
 * received from the service and reads it back. It also stores status changes, goals and goal
 * histories, content statuses, measures, home tile info and last activity. Getters named for
 * unsynchronized records are keyed by user program status id, or by goal id for goal histories.
 * Only the group content status read and the full program update are asynchronous; every other
 * member is synchronous.
 */
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.ProgramService.Dto;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.Services
{
	public interface IProgramDbService
	{
		void SaveProgramInfo(Program dbProgram);

		void SaveProgramStatus(UserProgramStatus status);

		void SaveProgramDetails(Program program);

		/// <summary>
		/// Returns a history record. The caller supplies the history id, and isSync defaults to
		/// true.
		/// </summary>
		DBUserProgramStatusHistory ChangeProgramStatus(DBUserProgramStatus programStatus, Guid statusHistoryId, UserProgramStatus.UserProgramStates newStatus, bool isSync = true);

		void UpdateProgramStatusHistory(Guid userProgramStatusId, Guid statusHistoryId);

		List<DBUserProgramStatusHistory> GetProgramStatusHistories(Guid userProgramStatusId);

		DBSessionGroup GetSessionGroupById(Guid sessionGroupId);

		DBUserProgramStatus GetUserProgramStatus(Guid userProgramStatusId);

		void SaveActiveSessionContentItem(DBActiveSessionGroupItem activeSessionGroupItem, bool isUpdate = false);

		/// <summary>
		/// The entry is looked up by session group and user program status together.
		/// </summary>
		DBActiveSessionGroupItem GetActiveSessionContentItem(Guid sessionGroupId, Guid userProgramStatusId);

		void SetUserProgramGoal(DBUserProgramGoal userProgramGoal);

		void TrackUserProgramGoal(DBUserProgramGoalHistory history);

		List<DBUserProgramGoal> GetNotSyncProgramGoals(Guid userProgramStatusId);

		List<DBUserProgramGoalHistory> GetNotSyncProgramGoalHistories(Guid userProgramGoalId);

		void SaveUserSessionGroupGoal(DBUserSessionGroupGoal userSessionGroupGoal);

		void TrackUserSessionGroupGoal(DBUserSessionGroupGoalHistory history);

		DBUserSessionGroupGoal GetUserSessionGroupGoalBySession(Guid sessionId, Guid userProgramStatusId);

		List<DBUserSessionGroupGoal> GetNonSynchronizedSessionGroupGoals(Guid userProgramStatusId);
		/// <summary>
		/// Session group goal histories are keyed by goal id, like the program goal histories
		/// above.
		/// </summary>
		List<DBUserSessionGroupGoalHistory> GetNotSyncSessionGroupGoalHistories(Guid userSessionGroupGoalId);

		void UpdateUserSessionContentStatus(DBUserSessionContentStatus sessionContentStatus);

		DBUserSessionContentStatus GetUserSessionContentStatus(Guid sessionContentId, Guid userProgramStatusId);
		DBSessionContent GetSessionContent(Guid sessionContentId);

		List<DBUserSessionContentStatus> GetNotSynchronizedSessionContents(Guid userProgramStatusId);

		/// <summary>
		/// Keyed only by session content id, with no user program status id.
		/// </summary>
		bool IsRunTask(Guid sessionContentId);

		Task<List<DBUserSessionContentStatus>> GetUserSessionContentsStatusInGroupAsync(Guid sessionGroupId, Guid userProgramStatusId);

		/// <summary>
		/// Returns a Guid for the saved measure, while DeleteMeasure below takes the whole record.
		/// </summary>
		Guid SaveMeasure(DBUserMeasure dbUserMeasure);

		List<DBUserMeasure> GetNotSyncUserMeasures(Guid userProgramStatusId);

		List<DBUserMeasure> GetUserMeasures(Guid userProgramStatusId);

		/// <summary>
		/// One of the two asynchronous members, and the only one that takes a cancellation token.
		/// </summary>
		Task FullUpdateDbProgramAsync(Program program, CancellationToken token);

		void UpdateLastActivity(Guid userProgramStatusId, DateTime lastActivityDateTime);

		DBProgram GetProgramWithChildrens(Guid programId);

		/// <summary>
		/// Inserts a content status, whereas UpdateUserSessionContentStatus above takes the same
		/// record type to update one.
		/// </summary>
		void InsertUserSessionContenStatus(DBUserSessionContentStatus sessionContentStatus);
		List<DBUserProgramGoal> GetAllUserProgramGoals(Guid userProgramStatusId);
		List<DBUserSessionGroupGoal> GetAllSessionGroupGoals(Guid userProgramStatusId);
		void DeleteMeasure(DBUserMeasure dbUserMeasure);
		DBUserProgramStatus GetUserProgramStatusWithChildren(Guid userProgramStatusId);
		List<DBUserSessionContentStatus> GetUserSessionContentStatuses(Guid userProgramStatusId);

		/// <summary>
		/// Returns all of the relevant program info used to build program home tiles
		/// </summary>
		/// <returns></returns>
		List<DBProgramHomeTileInfo> GetProgramHomeTileInfo();

		/// <summary>
		/// Saves the program home tile info
		/// </summary>
		/// <param name="list"></param>
		void SaveProgramHomeTileInfo(List<DBProgramHomeTileInfo> list);
	}
}
