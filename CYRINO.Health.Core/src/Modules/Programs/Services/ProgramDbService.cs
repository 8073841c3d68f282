/*
 * Stores program definitions and per-user progress in a local database through the inherited
 * DbWorker, and reads them back. The constructor creates the module's tables, so later calls can
 * rely on them. Program content comes in through FullUpdateDbProgramAsync. It lets one run at a
 * time through a semaphore and, on a worker thread, writes the program row before its child rows.
 * User progress comes in through SaveProgramStatus, which merges server data into stored content
 * statuses, goals, goal histories and measurements instead of overwriting them blindly. Many rows
 * carry an IsSynchronized flag, which the not-synchronized queries read to find local changes
 * still to send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.Services
{
    /// <summary>
    /// Built on BaseDbService, which receives the IDbWorker from the constructor and exposes it as
    /// DbWorker. Each method here adds matching or merge rules on top of that worker's find,
    /// insert-or-replace, update, delete and raw SQL calls.
    /// </summary>
    public class ProgramDbService : BaseDbService, IProgramDbService
    {
        /// <summary>
        /// Lets one FullUpdateDbProgramAsync run at a time. A second caller waits asynchronously
        /// instead of blocking a thread, and its wait can be canceled through the token.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Taken by SaveProgramInfo, SaveProgramDetails and SaveProgramStatus so their multi-row
        /// writes do not interleave. A full update holds the semaphore and takes this lock twice,
        /// once for each save step.
        /// </summary>
        private readonly object _lockObject = new object();

        public ProgramDbService(IDbWorker dbWorker) : base(dbWorker)
        {
            // Runs in the constructor, so every table exists before any other method of the
            // instance is called.
            Initialize();
        }

        private void Initialize()
        {
            // Table creation is grouped in one transaction, which is committed after the last
            // CreateTable call.
            var transaction = DbWorker.CreateTransaction();
            transaction.CreateTable<DBProgram>();
            transaction.CreateTable<DBProgramTag>();
            transaction.CreateTable<DBCollection>();
            transaction.CreateTable<DBSessionGroup>();
            transaction.CreateTable<DBSession>();
            transaction.CreateTable<DBSessionContent>();
            transaction.CreateTable<DBUserProgramStatus>();
            transaction.CreateTable<DBUserSessionContentStatus>();
            transaction.CreateTable<DBUserSessionContentMetaData>();
            transaction.CreateTable<DBUserProgramGoal>();
            transaction.CreateTable<DBUserProgramGoalHistory>();
            transaction.CreateTable<DBUserSessionGroupGoal>();
            transaction.CreateTable<DBUserSessionGroupGoalHistory>();
            transaction.CreateTable<DBProgramGoalSet>();
            transaction.CreateTable<DBSessionGroupGoalSet>();
            transaction.CreateTable<DBUserSessionGroupGoalHistory>();
            transaction.CreateTable<DBMeasurement>();
            transaction.CreateTable<DBUserMeasure>();
            transaction.CreateTable<DBActiveSessionGroupItem>();
            transaction.CreateTable<DBUserProgramStatusHistory>();
            transaction.CreateTable<DBUIFeatureToggle>();
            transaction.CreateTable<DBProgramHomeTileInfo>();
            transaction.Commit();
        }

        public DBProgram GetProgramWithChildrens(Guid programId)
        {
            // The true argument asks for recursive child loading, so nested relations of the
            // program are filled in as well as direct ones.
            return DbWorker.FindWithChildren<DBProgram>(programId, true);
        }

        public async Task FullUpdateDbProgramAsync(Program program, CancellationToken token)
        {
            // The wait happens before the try block. If it is canceled, the exception leaves the
            // method and nothing is released, because nothing was acquired.
            await _semaphore.WaitAsync(token).ConfigureAwait(false);
            try
            {
                // Moves the two blocking saves off the calling thread. The token can only stop the
                // delegate from starting; once it runs, both saves go to the end.
                await Task.Run(() =>
                {
                    // The program row is written before its details. Each save takes the lock on
                    // its own, so another locked save can run between the two.
                    SaveProgramInfo(program);
                    SaveProgramDetails(program);
                }, token);
            }
            catch (TaskCanceledException ex)
            {
                // Cancellation is logged at debug level and swallowed, so an awaiting caller sees
                // the task complete normally.
                Logger.Debug($"Task FullUpdateDbProgramAsync was canceled: {ex}");
            }
            catch (Exception ex)
            {
                // Any other failure is also logged and swallowed, so the caller gets no exception
                // when the program was not saved.
                Logger.Error($"FullUpdateDbProgramAsync failed with exception: {ex}");
            }
            finally
            {
                // Released in finally so that a failed or canceled update cannot keep later
                // updates waiting.
                _semaphore.Release();
            }
        }

        public void SaveProgramInfo(Program program)
        {
            lock (_lockObject)
            {
                // The row is built from the service DTO and written with insert-or-replace, so
                // saving the same program again overwrites its row instead of failing.
                var dbProgram = new DBProgram(program);
                DbWorker.InsertOrReplace(dbProgram);
            }
        }

        public void SaveProgramDetails(Program program)
        {
            lock (_lockObject)
            {
                // Tags, measurements and the feature toggle are stamped here with the parent
                // program's ProgramId. The other child rows keep whatever their constructors set.
                var dbTags = program.ProgramFocus.Select(x => new DBProgramTag(x) {ProgramId = program.ProgramId})
                    .ToList();

                // Left as a lazy query, so these rows are only built when InsertOrReplaceAll
                // consumes the sequence.
                var dbSessionGroups = program.SessionGroups.Select(x => new DBSessionGroup(x));

                // Turned into a list because dbSessions is read twice: once below to collect
                // session contents, and once when it is saved.
                var dbSessions = program.SessionGroups.SelectMany(x => x.Sessions).Select(x => new DBSession(x))
                    .ToList();

                var dbCollections = program.Collections.Select(c => new DBCollection(c));

                // Session contents are taken from the DBSession rows already built, not from the
                // DTO, so they are whatever each DBSession constructor placed in SessionContent.
                var dbSessionContents = dbSessions.SelectMany(x => x.SessionContent);

                var goalSets = program.ProgramGoalSets.Select(x => new DBProgramGoalSet(x)).ToList();
                var sessionGroupGoalSets = program.SessionGroups
                    .SelectMany(x => x.SessionGroupGoalSets)
                    .Select(x => new DBSessionGroupGoalSet(x));

                var dbMeasurements = program.ProgramMeasurements.Select(x => new DBMeasurement(x)
                    {
                        ProgramId = program.ProgramId
                    })
                    .ToList();

                var dbToggle = new DBUIFeatureToggle(program.FeatureToggle) {ProgramId = program.ProgramId};

                // Each set is written with replace semantics, so existing rows with the same keys
                // are overwritten. Stored rows that are absent from the new program are not
                // deleted by this method.
                DbWorker.InsertOrReplaceAll(dbTags);
                DbWorker.InsertOrReplaceAll(dbCollections);
                DbWorker.InsertOrReplaceAll(dbSessionGroups);
                DbWorker.InsertOrReplaceAll(dbSessions);
                DbWorker.InsertOrReplaceAll(dbSessionContents);
                DbWorker.InsertOrReplaceAll(goalSets);
                DbWorker.InsertOrReplaceAll(sessionGroupGoalSets);
                DbWorker.InsertOrReplaceAll(dbMeasurements);
                DbWorker.InsertOrReplace(dbToggle);
            }
        }

        /// <summary>
        /// Merges a server snapshot of one user's progress into the local tables. The status row
        /// and its status history are replaced outright. Content statuses, goals and goal histories
        /// go through merge methods that keep stored rows and update selected fields. Measurements
        /// are cut down to one per type per local day. Setting a goal or tracking a weekly goal can
        /// also mark a linked content status complete, with the current time and an unsynchronized
        /// flag.
        /// </summary>
        public void SaveProgramStatus(UserProgramStatus status)
        {
            lock (_lockObject)
            {
                // Any exception is logged and swallowed. Rows written before the failure stay
                // written, because no transaction wraps these steps.
                try
                {
                    var dbContentStatuses = status.SessionContentStatuses
                        .Select(x => new DBUserSessionContentStatus(x))
                        .ToList();

                    // Not turned into a list, so the goal rows are built while the loop below
                    // enumerates them. Each DTO goal becomes one row carrying the status's
                    // ProgramId.
                    var dbUserProgramGoals = status.UserProgramGoals
                        .Select(x => new DBUserProgramGoal(x) {ProgramId = status.ProgramId});

                    // Flattens the history of every goal into one list. The loop below picks out
                    // each goal's entries by UserProgramGoalId.
                    var dbGoalHistory =  status.UserProgramGoals
                        .SelectMany(x => x.GoalHistory)
                        .Select(x => new DBUserProgramGoalHistory(x))
                        .ToList();

                    var dbWeeklyGoals = status.UserSessionGroupGoals.Select(x => new DBUserSessionGroupGoal(x));

                    var dbWeeklyGoalHistory = status.UserSessionGroupGoals
                        .SelectMany(x => x.GoalHistory)
                        .Select(x => new DBUserSessionGroupGoalHistory(x))
                        .ToList();

                    var dbUserProgramStatusHistory = status.UserProgramStatusHistory
                        .Select(x => new DBUserProgramStatusHistory(x)).ToList();

                    // GetDbProgramStatus copies over the stored LastActivityDate, so replacing the
                    // status row does not lose it.
                    DbWorker.InsertOrReplace(GetDbProgramStatus(status));
                    DbWorker.InsertOrReplaceAll(dbUserProgramStatusHistory);

                    // Content statuses are merged before goals are processed, because the goal
                    // steps below look these rows up and can stamp a completion date on them.
                    foreach (var sessionContent in dbContentStatuses)
                    {
                        SynchronizeSessionContentStatus(sessionContent);
                    }

                    foreach (var dbUserProgramGoal in dbUserProgramGoals)
                    {
                        SetUserProgramGoal(dbUserProgramGoal);
                        UpdateSessionContentStatusConnectedWithProgramGoal(dbUserProgramGoal);
                        // The history list is scanned once per goal. For example, 3 goals and 10
                        // history entries mean 30 comparisons.
                        foreach (var history in dbGoalHistory
                            .Where(x => x.UserProgramGoalId == dbUserProgramGoal.UserProgramGoalId))
                        {
                            TrackUserProgramGoal(history);
                        }
                    }

                    foreach (var dbUserSessionGroupGoal in dbWeeklyGoals)
                    {
                        SaveUserSessionGroupGoal(dbUserSessionGroupGoal);
                        UpdateSessionContentStatusConnectedWithWeekGoal(dbUserSessionGroupGoal);
                        foreach (var history in dbWeeklyGoalHistory
                            .Where(x => x.UserSessionGroupGoalId == dbUserSessionGroupGoal.UserSessionGroupGoalId))
                        {
                            TrackUserSessionGroupGoal(history);
                            // Each tracked weekly-goal entry can also complete the content status
                            // it names, which is looked up under this status's
                            // UserProgramStatusId.
                            UpdateSessionContentStatusConnectedWithTrackWeekGoal(history, status.UserProgramStatusId);
                        }
                    }

                    var dbUserMesures = status.UserMeasures.Select(x => new DBUserMeasure(x)
                    {
                        UserProgramStatusId = status.UserProgramStatusId
                    });

                    // Measurements are saved last, after filtering them down to one per type per
                    // local day.
                    SaveMesurements(dbUserMesures.ToList());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.TraceMessage());
                }
            }
        }

        /// <summary>
        /// Save mesurments. 
        /// Allow only one measurment of the same type per day
        /// </summary>
        private void SaveMesurements(List<DBUserMeasure> serverMeasurments)
        {
            // Groups first by measurement type, then by local calendar day, and keeps the entry
            // with the latest MeasureDate in each day. For example, two weight entries at 08:00
            // and 20:00 local on one day plus one on the next day lead to two saves: the 20:00
            // entry and the next-day entry.
            foreach (var grMeasures in serverMeasurments.GroupBy(m => m.MeasurementType))
            {
                foreach (var measure in grMeasures
                    .GroupBy(m=>m.MeasureDate.ToLocalTime().Date)
                    .Select(gr=> gr.OrderByDescending(m=>m.MeasureDate).FirstOrDefault()))
                {
                    if (measure == null) continue;
                    // Entries with an empty id or a MeasureDate on the minimum date are skipped,
                    // not saved.
                    if (measure.UserMeasureId != Guid.Empty && measure.MeasureDate.Date != DateTime.MinValue.Date)
                    {
                        // SaveMeasure also removes a stored measurement of the same type on the
                        // same local day, so the table keeps the newest write for that day.
                        SaveMeasure(measure);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the row from the DTO but takes LastActivityDate from the stored row, or null when
        /// no row exists yet. UpdateLastActivity is the method that changes this field.
        /// </summary>
        private DBUserProgramStatus GetDbProgramStatus(UserProgramStatus status)
        {
            var dbProgramStatus = new DBUserProgramStatus(status);
            var current = DbWorker.Find<DBUserProgramStatus>(x => x.UserProgramStatusId == status.UserProgramStatusId);
            dbProgramStatus.LastActivityDate = current?.LastActivityDate;
            return dbProgramStatus;
        }

        /// <summary>
        /// A status is identified by its content and user program status together. If none is
        /// stored, the incoming one is inserted with its metadata. Otherwise the stored row changes
        /// only when the rule below allows it.
        /// </summary>
        private void SynchronizeSessionContentStatus(DBUserSessionContentStatus sessionContent)
        {
            var existSessionContentStatus = DbWorker.Find<DBUserSessionContentStatus>(x =>
                x.SessionContentId == sessionContent.SessionContentId &&
                x.UserProgramStatusId == sessionContent.UserProgramStatusId);

            if (existSessionContentStatus == null)
            {
                InsertUserSessionContenStatus(sessionContent);
            }

            else
            {
                // Loads the stored metadata so that IsMetaDataEqual compares against the actual
                // child rows.
                DbWorker.GetChild(existSessionContentStatus, x=>x.MetaData);

                // && binds tighter than ||, which gives two cases. Case one: the stored row has no
                // completion date and the incoming row has one. Case two: both rows are complete,
                // the metadata differs, and the incoming date is later. For example, stored 10:00
                // and incoming 09:00 with other metadata means no update; incoming 11:00 means
                // update. An incoming row without a completion date never clears a stored one.
                var shouldUpdate = existSessionContentStatus.CompletionDate.HasValue == false &&
                                   sessionContent.CompletionDate.HasValue ||
                                   (!sessionContent.IsMetaDataEqual(existSessionContentStatus.MetaData) &&
                                    sessionContent.CompletionDate.HasValue &&
                                    existSessionContentStatus.CompletionDate.HasValue &&
                                    sessionContent.CompletionDate.Value > existSessionContentStatus.CompletionDate
                                        .Value);

                if (shouldUpdate)
                {
                    existSessionContentStatus.CompletionDate = sessionContent.CompletionDate;
                    // The metadata rows are rebuilt with the stored row's
                    // UserSessionContentStatusId, so they attach to the stored status and not to
                    // the incoming object.
                    existSessionContentStatus.MetaData = sessionContent.MetaData.Select(md =>
                        new DBUserSessionContentMetaData(md.Key, md.Value,
                            existSessionContentStatus.UserSessionContentStatusId)).ToList();
                    UpdateUserSessionContentStatusWithMetadata(existSessionContentStatus);
                }
            }
        }

        /// <summary>
        /// A goal is matched on program, user program status and session content, not on its own
        /// id. A match is updated in place; otherwise the incoming row is inserted.
        /// </summary>
        public void SetUserProgramGoal(DBUserProgramGoal userProgramGoal)
        {
            var existGoal = DbWorker.Find<DBUserProgramGoal>(x => 
                x.ProgramId == userProgramGoal.ProgramId &&
                x.UserProgramStatusId == userProgramGoal.UserProgramStatusId &&
                x.SessionContentId == userProgramGoal.SessionContentId);

            if (existGoal != null)
            {
                UpdateProgramGoal(existGoal, userProgramGoal);
            }
            else
            {
                DbWorker.InsertOrReplace(userProgramGoal);
            }
        }

        /// <summary>
        /// The stored row keeps its own UserProgramGoalId and ProgramId; only the fields listed
        /// below are taken from the incoming goal.
        /// </summary>
        private void UpdateProgramGoal(DBUserProgramGoal oldProgarmGoal, DBUserProgramGoal newProgramGoal)
        {
            oldProgarmGoal.GoalText = newProgramGoal.GoalText;
            oldProgarmGoal.ProgramGoalSetId = newProgramGoal.ProgramGoalSetId;
            oldProgarmGoal.IsSynchronized = newProgramGoal.IsSynchronized;
            oldProgarmGoal.SessionContentId = newProgramGoal.SessionContentId;
            oldProgarmGoal.IsUpdated = newProgramGoal.IsUpdated;
            DbWorker.Update(oldProgarmGoal);
        }

        /// <summary>
        /// Completes the linked content status with the current UTC time and marks it
        /// unsynchronized so it is picked up for sending. A status that already has a completion
        /// date is left unchanged.
        /// </summary>
        private void UpdateSessionContentStatusConnectedWithProgramGoal(DBUserProgramGoal dbUserProgramGoal)
        {
            var sessionContentStatus = GetContentStatusForSetProgramGoal(dbUserProgramGoal);

            if (sessionContentStatus != null)
            {
                if (sessionContentStatus.CompletionDate.HasValue == false)
                {
                    sessionContentStatus.CompletionDate = DateTime.UtcNow;
                    sessionContentStatus.IsSynchronized = false;
                    UpdateUserSessionContentStatus(sessionContentStatus);
                }
            }
        }

        /// <summary>
        /// Same completion rule as for program goals, but the status is found through the weekly
        /// goal's session group.
        /// </summary>
        private void UpdateSessionContentStatusConnectedWithWeekGoal(DBUserSessionGroupGoal dbUserSessionGroupGoal)
        {
            var sessionContentStatus = GetContentStatusForSetSessionGroupGoal(dbUserSessionGroupGoal);

            if (sessionContentStatus != null)
            {
                if (sessionContentStatus.CompletionDate.HasValue == false)
                {
                    sessionContentStatus.CompletionDate = DateTime.UtcNow;
                    sessionContentStatus.IsSynchronized = false;
                    UpdateUserSessionContentStatus(sessionContentStatus);
                }
            }
        }

        /// <summary>
        /// Same completion rule, for the content named by one tracked weekly-goal history entry.
        /// </summary>
        private void UpdateSessionContentStatusConnectedWithTrackWeekGoal(DBUserSessionGroupGoalHistory sessionGroupGoalHistory, Guid userProgramStatusId)
        {
            var sessionContentStatus = GetContentStatusForTrackSessionGroupGoal(sessionGroupGoalHistory, userProgramStatusId);

            if (sessionContentStatus != null)
            {
                if (sessionContentStatus.CompletionDate.HasValue == false)
                {
                    sessionContentStatus.CompletionDate = DateTime.UtcNow;
                    sessionContentStatus.IsSynchronized = false;
                    UpdateUserSessionContentStatus(sessionContentStatus);
                }
            }
        }

        /// <summary>
        /// Matched on both goal id and history id. A stored entry gets its dates, result and sync
        /// flag overwritten; its other fields stay as they are.
        /// </summary>
        public void TrackUserProgramGoal(DBUserProgramGoalHistory history)
        {
            var existHistory = DbWorker.Find<DBUserProgramGoalHistory>(x =>
                x.UserProgramGoalId == history.UserProgramGoalId && x.UserProgramGoalHistoryId == history.UserProgramGoalHistoryId);
                
            if (existHistory != null)
            {
                existHistory.ModifiedDate = history.ModifiedDate;
                existHistory.GoalResult = history.GoalResult;
                existHistory.IsSynchronized = history.IsSynchronized;
                existHistory.TrackingDate = history.TrackingDate;
                DbWorker.Update(existHistory);
            }
            else
            {
                DbWorker.InsertOrReplace(history);
            }
        }

        /// <summary>
        /// With an explicit SessionContentId, returns that content's status with its metadata.
        /// Without one, falls back to the first status of this user program status whose content is
        /// any SetProgramGoal content, taken in the order GetAll returns.
        /// </summary>
        private DBUserSessionContentStatus GetContentStatusForSetProgramGoal(DBUserProgramGoal goal)
        {
            if (goal.SessionContentId.HasValue)
            {
                return GetUserSessionContentStatus(goal.SessionContentId.Value, goal.UserProgramStatusId);
            }

            var sessionContentGuids = DbWorker
                .GetAll<DBSessionContent>(x => x.ContentType == ContentType.SetProgramGoal)
                .Select(x => x.SessionContentId);

            // Reads every content status row and filters in memory. sessionContentGuids is a lazy
            // projection that is enumerated again over the loaded list for each status checked.
            var sessionContentStatus = DbWorker.GetAll<DBUserSessionContentStatus>()
                .FirstOrDefault(x => sessionContentGuids.Contains(x.SessionContentId) &&
                                     x.UserProgramStatusId == goal.UserProgramStatusId);

            return sessionContentStatus;
        }

        private DBUserSessionContentStatus GetContentStatusForSetSessionGroupGoal(DBUserSessionGroupGoal goal)
        {
            // Walks from the goal's session group to its sessions, then to their
            // SetSessionGroupGoal contents, then to the first matching status for this user
            // program status. A group with no stored sessions gives null.
            var sessionIds = DbWorker
                .GetAll<DBSession>(x => x.SessionGroupId == goal.SessionGroupId)
                .Select(x => x.SessionId)
                .ToList();

            if (sessionIds.Any())
            {
                var sessionContents = DbWorker
                    .GetAll<DBSessionContent>(x => x.ContentType == ContentType.SetSessionGroupGoal &&
                                                   sessionIds.Contains(x.SessionId))
                    .Select(x => x.SessionContentId);

                var sessionContentStatus = DbWorker.GetAll<DBUserSessionContentStatus>()
                    .FirstOrDefault(x => sessionContents.Contains(x.SessionContentId) &&
                                         x.UserProgramStatusId == goal.UserProgramStatusId);

                return sessionContentStatus;
            }
            return null;
        }

        private DBUserSessionContentStatus GetContentStatusForTrackSessionGroupGoal(DBUserSessionGroupGoalHistory goalHistory , Guid userProgramStatusId)
        {
            // Looks the status up by the history entry's own SessionContentId, with metadata
            // loaded.
            return GetUserSessionContentStatus(goalHistory.SessionContentId, userProgramStatusId);
        }

        /// <summary>
        /// Sets the new state and stamps it with the current UTC time, then writes one history
        /// entry under the caller's id. A stored entry for the same status and state but a
        /// different id is deleted first. Reusing the id of an existing entry replaces that entry.
        /// The status row is written with Update and is not inserted here.
        /// </summary>
        public DBUserProgramStatusHistory ChangeProgramStatus(DBUserProgramStatus programStatus, Guid statusHistoryId, 
            UserProgramStatus.UserProgramStates newStatus, bool isSync)
        {
            programStatus.CurrentStatus = newStatus;
            programStatus.CurrentStatusDate = DateTime.UtcNow;
            programStatus.ModifiedDate = DateTime.UtcNow;

            // CreatedDate comes from the status row, and both dates equal the values just set, so
            // HistoryStatusDate matches the new CurrentStatusDate.
            var statusHistory = new DBUserProgramStatusHistory
            {
                CreatedDate = programStatus.CreatedDate,
                UserProgramStatusId = programStatus.UserProgramStatusId,
                HistoryStatusDate = programStatus.CurrentStatusDate,
                HistoryStatus = programStatus.CurrentStatus,
                ModifiedDate = programStatus.ModifiedDate,
                UserProgramStatusHistoryId = statusHistoryId,
                IsSynchronized = isSync
            };

            var existStatusHistory = DbWorker.Find<DBUserProgramStatusHistory>(x =>
                x.UserProgramStatusId == statusHistory.UserProgramStatusId &&
                x.UserProgramStatusHistoryId != statusHistory.UserProgramStatusHistoryId &&
                x.HistoryStatus == statusHistory.HistoryStatus);

            if (existStatusHistory != null)
            {
                DbWorker.Delete<DBUserProgramStatusHistory>(existStatusHistory.UserProgramStatusHistoryId);
            }

            DbWorker.InsertOrReplace(statusHistory);
            DbWorker.Update(programStatus);
            return statusHistory;
        }

        /// <summary>
        /// Marks one history entry as synchronized by deleting it and inserting it again with the
        /// flag set. A missing entry is ignored.
        /// </summary>
        public void UpdateProgramStatusHistory(Guid userProgramStatusId, Guid statusHistoryId)
        {
            var existStatusHistory = DbWorker.Find<DBUserProgramStatusHistory>(x =>
                x.UserProgramStatusId == userProgramStatusId &&
                x.UserProgramStatusHistoryId == statusHistoryId);

            if (existStatusHistory != null)
            {
                DbWorker.Delete(existStatusHistory);
                existStatusHistory.IsSynchronized = true;
                DbWorker.InsertOrReplace(existStatusHistory);
            }
        }

        public List<DBUserProgramStatusHistory> GetProgramStatusHistories(Guid userProgramStatusId)
        {
            return DbWorker.GetAll<DBUserProgramStatusHistory>(x =>
                x.UserProgramStatusId == userProgramStatusId);
        }

        public DBSessionGroup GetSessionGroupById(Guid sessionGroupId)
        {
            return DbWorker.FindWithChildren<DBSessionGroup>(sessionGroupId);
        }

        public DBUserProgramStatus GetUserProgramStatusWithChildren(Guid userProgramStatusId)
        {
            // Recursive, so the goals come with their history, which the overview reads.
            return DbWorker.FindWithChildren<DBUserProgramStatus>(userProgramStatusId, true);
        }

        /// <summary>
        /// Returns the row without children; GetUserProgramStatusWithChildren loads the related
        /// rows.
        /// </summary>
        public DBUserProgramStatus GetUserProgramStatus(Guid userProgramStatusId)
        {
            return DbWorker.Find<DBUserProgramStatus>(userProgramStatusId);
        }

        /// <summary>
        /// The caller chooses between Update and Insert. An Insert whose key already exists is not
        /// turned into a replace here.
        /// </summary>
        public void SaveActiveSessionContentItem(DBActiveSessionGroupItem activeSessionGroupItem, bool isUpdate)
        {
            if (isUpdate)
            {
                DbWorker.Update(activeSessionGroupItem);
            }
            else
            {
                DbWorker.Insert(activeSessionGroupItem);
            }
        }

        public DBActiveSessionGroupItem GetActiveSessionContentItem(Guid sessionGroupId, Guid userProgramStatusId)
        {
            // The row is identified by session group and user program status together.
            return DbWorker.Find<DBActiveSessionGroupItem>(x =>
                x.UserProgramStatusId == userProgramStatusId &&
                x.SessionGroupId == sessionGroupId);
        }

        public List<DBUserProgramGoal> GetAllUserProgramGoals(Guid userProgramStatusId)
        {
            // The false flag turns off recursive loading, unlike GetUserProgramStatusWithChildren.
            var goals = DbWorker.GetAllWithChildren<DBUserProgramGoal>(x =>
                x.UserProgramStatusId == userProgramStatusId, false);

            return goals;
        }

        public List<DBUserProgramGoal> GetNotSyncProgramGoals(Guid userProgramStatusId)
        {
            // Returns the goals of one user program status that are still flagged as not
            // synchronized.
            var goals = DbWorker.GetAll<DBUserProgramGoal>(x =>
                x.IsSynchronized == false && x.UserProgramStatusId == userProgramStatusId);

            return goals;
        }

        public List<DBUserProgramGoalHistory> GetNotSyncProgramGoalHistories(Guid userProgramGoalId)
        {
            var histories = DbWorker.GetAll<DBUserProgramGoalHistory>(x =>
                x.IsSynchronized == false && x.UserProgramGoalId == userProgramGoalId);

            return histories;
        }

        public void SaveUserSessionGroupGoal(DBUserSessionGroupGoal userSessionGroupGoal)
        {
            // Matched on session group and user program status, not on goal id.
            var dbGoal = DbWorker.Find<DBUserSessionGroupGoal>(x =>
                x.SessionGroupId == userSessionGroupGoal.SessionGroupId &&
                x.UserProgramStatusId == userSessionGroupGoal.UserProgramStatusId);

            if (dbGoal != null)
            {
                dbGoal.GoalText = userSessionGroupGoal.GoalText;
                dbGoal.SessionGroupGoalSetId = userSessionGroupGoal.SessionGroupGoalSetId;
                dbGoal.IsSynchronized = userSessionGroupGoal.IsSynchronized;
                //There is a case when updating goals from the server. 
                //First the original goal is deleted, and then a new one is added (it has a different ID).
                if (dbGoal.UserSessionGroupGoalId != userSessionGroupGoal.UserSessionGroupGoalId)
                {
                    // Raw SQL is used because the id itself changes: the WHERE clause matches the
                    // stored id, and SET writes the incoming id along with the copied fields. The
                    // history rows are then moved to the new id so they stay attached. For
                    // example, stored goal A and incoming goal B for the same group: the row
                    // becomes B, and A's histories point to B.
                    var updatedCount = DbWorker.Execute($"Update {nameof(DBUserSessionGroupGoal)} Set \"{nameof(DBUserSessionGroupGoal.UserSessionGroupGoalId)}\" = ?, \"{nameof(DBUserSessionGroupGoal.GoalText)}\" = ?, " +
                                                        $"\"{nameof(DBUserSessionGroupGoal.SessionGroupGoalSetId)}\" = ?, \"{nameof(DBUserSessionGroupGoal.IsSynchronized)}\" = ? Where \"{nameof(DBUserSessionGroupGoal.UserSessionGroupGoalId)}\" = ?",
                            userSessionGroupGoal.UserSessionGroupGoalId, dbGoal.GoalText, dbGoal.SessionGroupGoalSetId, dbGoal.IsSynchronized, dbGoal.UserSessionGroupGoalId);

                    var updateGoalHistory = DbWorker.Execute(
                            $"Update {nameof(DBUserSessionGroupGoalHistory)} Set {nameof(DBUserSessionGroupGoalHistory.UserSessionGroupGoalId)} = ? Where {nameof(DBUserSessionGroupGoalHistory.UserSessionGroupGoalId)} = ?",
                            userSessionGroupGoal.UserSessionGroupGoalId, dbGoal.UserSessionGroupGoalId);

                    Logger.Debug($"{nameof(SaveUserSessionGroupGoal)}. {updatedCount} goals was updated. {updateGoalHistory} goal histories was updated");
                }
                else
                {
                    // Same id, so a plain update writes the three copied fields.
                    DbWorker.Update(dbGoal);
                }
            }
            else
            {
                DbWorker.InsertOrReplace(userSessionGroupGoal);
            }
        }

        /// <summary>
        /// Unlike program goal history, entries are matched on session content and weekly goal, not
        /// on the history's own id. An incoming entry with a new id but the same content therefore
        /// updates the stored entry.
        /// </summary>
        public void TrackUserSessionGroupGoal(DBUserSessionGroupGoalHistory history)
        {
            var existHistory = DbWorker.Find<DBUserSessionGroupGoalHistory>(x =>
                x.SessionContentId == history.SessionContentId &&
                x.UserSessionGroupGoalId == history.UserSessionGroupGoalId);

            if (existHistory != null)
            {
                existHistory.ModifiedDate = history.ModifiedDate;
                existHistory.TrackingDate = history.TrackingDate;
                existHistory.GoalResult = history.GoalResult;
                existHistory.IsSynchronized = history.IsSynchronized;
                DbWorker.Update(existHistory);
            }
            else
            {
                DbWorker.InsertOrReplace(history);
            }
        }

        /// <summary>
        /// Throws when the session is unknown. Returns null when the session exists but no weekly
        /// goal is stored for its group and this user program status.
        /// </summary>
        public DBUserSessionGroupGoal GetUserSessionGroupGoalBySession(Guid sessionId, Guid userProgramStatusId)
        {
            var session = DbWorker.Find<DBSession>(x => x.SessionId == sessionId);
            if (session == null)
                throw new NullReferenceException("Unnable to find appropriate session");

            var dbUserSessionGroupGoal = DbWorker.Find<DBUserSessionGroupGoal>(x =>
                x.SessionGroupId == session.SessionGroupId && x.UserProgramStatusId == userProgramStatusId);

            return dbUserSessionGroupGoal;
        }

        public List<DBUserSessionGroupGoal> GetNonSynchronizedSessionGroupGoals(Guid userProgramStatusId)
        {
            // Loads all goals with their children, then filters on the sync flag in memory.
            return GetAllSessionGroupGoals(userProgramStatusId)
                .Where(x => x.IsSynchronized == false)
                .ToList();
        }

        public List<DBUserSessionGroupGoal> GetAllSessionGroupGoals(Guid userProgramStatusId)
        {
            return DbWorker.GetAllWithChildren<DBUserSessionGroupGoal>(
                x => x.UserProgramStatusId == userProgramStatusId, false);
        }

        public List<DBUserSessionGroupGoalHistory> GetNotSyncSessionGroupGoalHistories(Guid userSessionGroupGoalId)
        {
            var histories = DbWorker.GetAll<DBUserSessionGroupGoalHistory>(x =>
                x.IsSynchronized == false && x.UserSessionGroupGoalId == userSessionGroupGoalId);

            return histories;
        }

        public void UpdateUserSessionContentStatus(DBUserSessionContentStatus sessionContentStatus)
        {
            // The public entry point for status updates; metadata is rewritten every time as well.
            UpdateUserSessionContentStatusWithMetadata(sessionContentStatus);
        }

        private void UpdateUserSessionContentStatusWithMetadata(DBUserSessionContentStatus sessionContentStatus)
        {
            // Writes the status row and its children first.
            DbWorker.UpdateWithChildren(sessionContentStatus);
            // Deletes every metadata row of this status and then reinserts the in-memory list, so
            // entries removed from MetaData disappear. When MetaData is null, the status ends up
            // with no metadata rows.
            DbWorker.Execute($"Delete from {nameof(DBUserSessionContentMetaData)} where {nameof(DBUserSessionContentMetaData.DBUserSessionContentStatusId)} = ?", sessionContentStatus.UserSessionContentStatusId);
            if (sessionContentStatus.MetaData != null)
            {
                DbWorker.InsertOrReplaceAll(sessionContentStatus.MetaData);
            }
        }

        public void InsertUserSessionContenStatus(DBUserSessionContentStatus sessionContentStatus)
        {
            // Unlike the update path, no old metadata is deleted first. A null or empty list
            // writes no metadata rows.
            DbWorker.InsertOrReplace(sessionContentStatus);
            if (sessionContentStatus.MetaData != null && sessionContentStatus.MetaData.Any())
            {
                DbWorker.InsertOrReplaceAll(sessionContentStatus.MetaData);
            }
        }

        public DBUserSessionContentStatus GetUserSessionContentStatus(Guid sessionContentId, Guid userProgramStatusId)
        {
            // Returns null when no status exists; otherwise MetaData is filled without recursion.
            var sessionContent = DbWorker.Find<DBUserSessionContentStatus>(x =>
                x.SessionContentId == sessionContentId && x.UserProgramStatusId == userProgramStatusId);
            if (sessionContent != null)
                DbWorker.GetChild(sessionContent, cs => cs.MetaData, false);

            return sessionContent;
        }

        public List<DBUserSessionContentStatus> GetUserSessionContentStatuses(Guid userProgramStatusId)
        {
            return DbWorker.GetAllWithChildren<DBUserSessionContentStatus>(s =>
                s.UserProgramStatusId == userProgramStatusId, false);
        }

        public DBSessionContent GetSessionContent(Guid sessionContentId)
        {
            return DbWorker.Find<DBSessionContent>(x => x.SessionContentId == sessionContentId);
        }

        public List<DBUserSessionContentStatus> GetNotSynchronizedSessionContents(Guid userProgramStatusId)
        {
            var sessionContents = DbWorker.GetAll<DBUserSessionContentStatus>(x => x.IsSynchronized == false && 
                                                                                   x.UserProgramStatusId == userProgramStatusId);
            // Metadata is loaded for each status separately, so there is one extra query per row.
            foreach (var sessionContent in sessionContents)
            {
                DbWorker.GetChild(sessionContent, x => x.MetaData, false);
            }

            return sessionContents;
        }

        public bool IsRunTask(Guid sessionContentId)
        {
            // True only for content whose type is Run; an unknown id gives false.
            var content = DbWorker.Find<DBSessionContent>(x =>
                x.SessionContentId == sessionContentId && x.ContentType == ContentType.Run);

            return content != null;
        }

        public Task<List<DBUserSessionContentStatus>> GetUserSessionContentsStatusInGroupAsync(Guid sessionGroupId,
            Guid userProgramStatusId)
        {
            // Runs on the thread pool. Session ids are read first, then statuses are filtered by
            // them and by user program status, without metadata.
            return Task.Run(() =>
            {
                var sessionIds = DbWorker.GetAll<DBSession>(ses => ses.SessionGroupId == sessionGroupId)
                    .Select(ses => ses.SessionId).ToList();
                return DbWorker.GetAll<DBUserSessionContentStatus>(ses => sessionIds.Contains(ses.SessionId) &&
                                                                          ses.UserProgramStatusId == userProgramStatusId);
            });
        }

        public void DeleteMeasure(DBUserMeasure dbUserMeasure)
        {
            DbWorker.Delete<DBUserMeasure>(dbUserMeasure);
        }

        public Guid SaveMeasure(DBUserMeasure dbUserMeasure)
        {
            // Finds the latest stored measurement with the same type and user program status on
            // the same local date. If there is one, it is deleted before the new row is inserted,
            // and the new row's id is returned. For example, stored weight at 07:00 and new weight
            // at 19:00 on the same local day: the 07:00 row is removed. A new value on the next
            // day leaves both.
            var existMeasure = DbWorker.GetAll<DBUserMeasure>(x => 
                    (int)x.MeasurementType == (int)dbUserMeasure.MeasurementType &&
                    x.UserProgramStatusId == dbUserMeasure.UserProgramStatusId)
                .Where(x => DateTimeExtension.IsSameLocalDate(x.MeasureDate, dbUserMeasure.MeasureDate))
                .OrderByDescending(x => x.MeasureDate)
                .FirstOrDefault();

            if (existMeasure != null && DateTimeExtension.IsSameLocalDate(dbUserMeasure.MeasureDate, existMeasure.MeasureDate))
            {
                DbWorker.Delete(existMeasure);
            }
            DbWorker.InsertOrReplace(dbUserMeasure);
            return dbUserMeasure.UserMeasureId;
        }

        public List<DBUserMeasure> GetNotSyncUserMeasures(Guid userProgramStatusId)
        {
            return DbWorker.GetAll<DBUserMeasure>(x => x.IsSynchronized == false && x.UserProgramStatusId == userProgramStatusId);
        }

        public List<DBUserMeasure> GetUserMeasures(Guid userProgramStatusId)
        {
            return DbWorker.GetAll<DBUserMeasure>(x => x.UserProgramStatusId == userProgramStatusId);
        }

        public void UpdateLastActivity(Guid userProgramStatusId, DateTime lastActivityDateTime)
        {
            // Unknown ids are ignored without error.
            var programStatus = GetUserProgramStatus(userProgramStatusId);
            if (programStatus != null)
            {
                programStatus.LastActivityDate = lastActivityDateTime;
                DbWorker.Update(programStatus);

            }
        }

        public List<DBProgramHomeTileInfo> GetProgramHomeTileInfo()
        {
            return DbWorker.GetAll<DBProgramHomeTileInfo>();
        }

        public void SaveProgramHomeTileInfo(List<DBProgramHomeTileInfo> list)
        {
            // Writes each tile with replace semantics. Stored tiles that are missing from the list
            // are kept.
            DbWorker.InsertOrReplaceAll(list);
        }
    }
}
