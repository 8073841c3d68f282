/*
 * Keeps one member's status for one program in step across a local database, a server API and an
 * in-memory cached status record. Callers run PrepareProgramAsync first. It downloads program
 * details when they are stale, re-authorizing and retrying once on Unauthorized. It fetches
 * workout training data for programs that contain run tasks, then loads the status from the
 * server. The mutating methods write to the database, reload the affected child list into the
 * cached _userProgramStatus, and raise OnStatusDetailsChangedEvent through OnStatusDetailsChanged.
 * They then push changes through an unawaited ProgramSynchronizer.SendToServer call. Workout
 * selection subscribes to cardio workout messages and turns their started, finished and canceled
 * states into content start and completion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Messages;
using CYRINO.Health.Core.Modules.Programs.Messages;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.Messenger;
using CYRINO.ProgramService.Dto;
using UserProgramState = CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates;




namespace CYRINO.Health.Core.Modules.Programs
{
    /// <summary>Handles data regarding UserStatus: loads from network, saves to DB, syncs data, etc.</summary>
    class ProgramStatusDataManager : IProgramStatusDataManager, Interfaces.IOnUserProgramContentStatusChangedListener
    {
        /// <summary>
        /// Load stages, from least to most loaded. ProgramDataState tests them in this same order,
        /// so the first missing piece decides the value.
        /// </summary>
        public enum DataState
        {
            ProgramNotLoaded = 0,
            StatusNotLoaded,
            StatusExpired,
            UpToDate,
        }

        /// <summary>Client-server communication shoudn't happen more then this setting</summary>
        private const int ExpirationIntervalHours = 2;

        /// <summary>
        /// Owns the downloaded program. A null Program there means DataState.ProgramNotLoaded.
        /// </summary>
        private readonly ProgramDetailsManager _programDetailsManager;
        private readonly Guid _programId;
        private readonly ProgramSynchronizer _programSynchronizer;
        private readonly IMembershipService _membershipService;
        private readonly IWorkoutService _workoutService;
        private readonly IProgramApiService _programApiService;
        private readonly IProgramDbService _programDbService;
        private readonly int _partyId;
        /// <summary>
        /// Cached status with its child lists, read from the database in the constructor and
        /// replaced only through OnStatusDetailsChanged. It stays null until a sync stores a
        /// status, and several mutating methods dereference it directly.
        /// </summary>
        private DBUserProgramStatus _userProgramStatus;
        private readonly Interfaces.IOnUserProgramStatusChangedListener _onProgramStatusChangedListener;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Raised each time the cached status is replaced, after the new value is stored, so
        /// handlers reading GetUserProgramStatus see the new record.
        /// </summary>
        public event EventHandler OnStatusDetailsChangedEvent;

        /// <summary>
        /// XOR of the program id hash and the party id hash, passed with an operation name to
        /// TaskHelper.RunUnique by PrepareProgramAsync and SyncronizeStatusAsync. Equal program and
        /// party pairs always give the same value.
        /// </summary>
        public int DataManagerHashCode { get; }
        public Guid UserProgramStatusId { get; }
        /// <summary>
        /// Looked up from the membership service on every access, so each use sees the member state
        /// current at that moment.
        /// </summary>
        public IMemberLocalState MemberLocalState => _membershipService.GetMemberState(_partyId);

        public bool IsPrepared { get; private set; }

        /// <summary>
        /// Kept in a field because the MvvmCross messenger holds subscriptions weakly; dropping the
        /// token would let the subscription be collected.
        /// </summary>
        private MvxSubscriptionToken _workoutSessionSubscribeToken;
        /// <summary>
        /// Holds the session id, session content id and workout template id of the selected run
        /// task. It is non-null only between OnWorkoutForTaskSelected and OnWorkoutForTaskCanceled.
        /// </summary>
        private Tuple<Guid, Guid, int> _taskForWorkoutInfo;

        /// <summary>
        /// Stores the dependencies, builds the synchronizer for this party, program and status, and
        /// reads any locally stored status. No network call happens here.
        /// </summary>
        public ProgramStatusDataManager(Guid programId, Guid userProgramStatusId, int partyId,
                                    ProgramDetailsManager programDetailsManager, IProgramApiService apiService,
                                    IProgramDbService dbService, IMembershipService membershipService,
                                    IWorkoutService workoutService, IMvxMessenger messenger, Interfaces.IOnUserProgramStatusChangedListener listener)
        {
            UserProgramStatusId = userProgramStatusId;
            DataManagerHashCode = programId.GetHashCode() ^ partyId.GetHashCode();

            _programDetailsManager = programDetailsManager;
            _membershipService = membershipService;
            _workoutService = workoutService;
            _messenger = messenger;
            _programId = programId;
            _partyId = partyId;

            _programApiService = apiService;
            _programDbService = dbService;
            // Passing this makes the synchronizer report finished syncs back through
            // OnStatusSyncronizationFinished, which refreshes the cache.
            _programSynchronizer = new ProgramSynchronizer(_partyId, _programId, UserProgramStatusId, dbService, apiService, membershipService, _workoutService, this);

            // May return null when the status has never been synced to this device.
            // ProgramDataState then reports StatusNotLoaded until PrepareProgramAsync syncs it.
            _userProgramStatus = _programDbService.GetUserProgramStatusWithChildren(UserProgramStatusId);

            _onProgramStatusChangedListener = listener;
        }

        /// <summary>Creates and returns composite object with all necessary data for status</summary>
        public IUserProgramStatusDetailsModel GetStatusDetails(List<UserProgramStatusHistoryModel> netStatusHistory = null)
        {
            // Both the program and the status must be loaded; an expired status is still accepted.
            // Otherwise the caller gets an exception naming the current state.
            if (ProgramDataState != DataState.UpToDate && ProgramDataState != DataState.StatusExpired)
            {
                throw new InvalidOperationException($"First need to call {nameof(PrepareProgramAsync)}. ProgramDataState = {ProgramDataState}");
            }

            // Wraps the cached status and current program in a new model on every call. When
            // server history is supplied it is merged into that model only, not into the database.
            var res = new UserProgramStatusDetailsModel(_userProgramStatus, new ProgramDetailsModel(_programDetailsManager.Program));
            if (null != netStatusHistory)
            {
                res.MergeStatusHistory(netStatusHistory);
            }

            return res;
        }




        /// <summary>
        /// Refresh program client side data if expired. Make sure to syncronize userStatus (if exists) with new status from the server.
        /// Syncronization happens only after successfull response from the server. In case of empty response (no UserStatus) client side status remains (not reset or deleted)
        /// Also make sure all data BO program functioning are loaded (workout data, etc...)
        /// </summary>
        /// <param name="netProgramModifiedDate">new Program ModifiedDate in UTC (time from netResponse payload) </param>
        /// <param name="token">optional token for cancelling operation</param>
        /// <returns>wrapped object. Can be SuccessFulNetOps with true if program prepared on client and up to date, or unsucessfull status with additional info (time out, service not available, etc...)</returns>
        /// <see cref="NetworkStatus"/>
        public async Task<ResponseWrapper<bool>> PrepareProgramAsync(DateTime? netProgramModifiedDate, System.Threading.CancellationToken token)
        {
            // Runs through TaskHelper.RunUnique under the "PreparePrograms" name and
            // DataManagerHashCode. Each early return below carries the failing network status with
            // no result value.
            return await TaskHelper.RunUnique("PreparePrograms", async () =>
             {
                 var program = _programDetailsManager.Program;
                 if (_programDetailsManager.IsNeedToDownloadProgramDetails(netProgramModifiedDate))
                 {
                     // The member's SsoId is what the details download receives as its party
                     // argument.
                     var lastPartyId = MemberLocalState.SsoId;
                     var programLoadResult = await _programDetailsManager.DownloadProgramDetailsAsync(lastPartyId, token).ConfigureAwait(false);

                     // An Unauthorized download triggers one authorization attempt and one retry.
                     // A second Unauthorized result falls through to the failure check below.
                     if (programLoadResult.Status == NetworkStatus.Unauthorized)
                     {//try to authorize due to status Unauthorized
                         var authorized = await _membershipService.AuthorizeAsync(_partyId);
                         if (authorized.NetStatus != NetworkStatus.Success)
                         {
                             // Transport failure while authorizing is reported as that network
                             // status.
                             return new ResponseWrapper<bool>(authorized.NetStatus);
                         }
                         else if (authorized.AuthStatus != AuthorizationStatus.Success)
                         {//we successfully connected to the server but didn't authorized due to lack of user permissions
                             // The server answered but refused authorization, so the caller sees
                             // Unauthorized.
                             return new ResponseWrapper<bool>(NetworkStatus.Unauthorized);
                         }
                         else if (token.IsCancellationRequested)
                         {
                             return new ResponseWrapper<bool>(NetworkStatus.RequestCanceled);
                         }
                         // The retry's result, success or failure, replaces the first one and is
                         // checked next.
                         programLoadResult = await _programDetailsManager.DownloadProgramDetailsAsync(lastPartyId, token).ConfigureAwait(false);
                     }

                     if (!programLoadResult.Success)
                     {
                         return new ResponseWrapper<bool>(programLoadResult.Status);
                     }

                     // Re-read after a successful download so extra data is prepared for the new
                     // program, not the previously cached one.
                     program = _programDetailsManager.Program;
                 }

                 //refresh extra data when requested
                 if (!await PrepareExtraDataForProgramAsync(program).ConfigureAwait(false))
                 {
                     // A failed training-data fetch has no network status to return, so Undefined
                     // is used.
                     return new ResponseWrapper<bool>(NetworkStatus.Undefined);
                 }

                 if (_userProgramStatus == null)
                 {//initial case only
                     // Only a missing status is synced before returning, because GetStatusDetails
                     // needs it. A failed sync fails the whole preparation.
                     var result = await this.SyncronizeStatusAsync().ConfigureAwait(false);
                     if (result != NetworkStatus.Success)
                     {
                         return new ResponseWrapper<bool>(result);
                     }
                 }

                 // An expired but present status is refreshed in the background and Success is
                 // returned at once with the older status. For example, a status loaded 2.5 hours
                 // ago gives TotalHours 2.5 > 2 and starts a sync, while one loaded exactly 2
                 // hours ago does not.
                 if (this.IsStatusExpired)
                 {
                     TaskHelper.RunNotAwaited(Task.Run(async () =>
                     {
                         await SyncronizeStatusAsync().ConfigureAwait(false);
                     }));
                 }

                 return new ResponseWrapper<bool>(NetworkStatus.Success, true);
             }, DataManagerHashCode).ConfigureAwait(false);
        }

        /// <summary>
        /// Checks if cached status expired. In this case recommended to call SyncronizeStatusAsync.
        /// </summary>
        public bool IsStatusExpired => (DateTime.UtcNow - _programSynchronizer.StatusLoadDateTime).TotalHours > ExpirationIntervalHours;

        /// <summary>No data loaded for this Program yet. Needed to be synchronized/loaded fore necessary cases. </summary>
        public bool NeedsToBePrepared(DateTime? netProgramModifiedDate)
        {
            // True when PrepareProgramAsync has work to do: a missing program or status, a newer
            // server modification date, or run tasks whose training data is not loaded. An expired
            // status alone does not count.
            if (DataState.ProgramNotLoaded == ProgramDataState || DataState.StatusNotLoaded == ProgramDataState)
            {
                return true;
            }

            if (_programDetailsManager.IsNeedToDownloadProgramDetails(netProgramModifiedDate))
            {
                return true;
            }

            // Mirrors the condition in PrepareExtraDataForProgramAsync, so this returns true
            // exactly when that method would fetch training data.
            if (ProgramHasRunTasks(_programDetailsManager.Program) && (TrainingDataStateInfo.NotLoaded == _workoutService.DataStateInfo))
            {
                return true;
            }

            return false;
        }




        /// <summary>Unlike the Prepare, async method actually send request to the server to get latest statusResult and synchronize local status</summary>
        /// <remarks>User needs to (after it finished) get UserStatus again </remarks>
        public async Task<NetworkStatus> SyncronizeStatusAsync()
        {
            // Shares RunUnique handling with PrepareProgramAsync but under its own operation name.
            return await TaskHelper.RunUnique("LoadUserProgramStatus", async () =>
            {
                var res = await _programSynchronizer.DownloadFromServer().ConfigureAwait(false);

                // The status is re-read from the database and the event raised whatever the
                // download result, so the cache always matches what the synchronizer stored.
                OnStatusDetailsChanged(_programDbService.GetUserProgramStatusWithChildren(UserProgramStatusId));

                return res;
            }, DataManagerHashCode).ConfigureAwait(false);
        }

        /// <summary>during the init sync -> we need to check if user hasn't completed Program in the past</summary>
        internal void SyncronizeCompletedProgram()
        {
            // Looks for a Completed history entry not yet synchronized. If one exists, a send is
            // started without waiting, passing false to SendToServer; nothing happens when no
            // status is cached.
            if (_userProgramStatus != null)
            {
                var hasUnsyncedCompletion = _userProgramStatus.UserProgramStatusHistory.Any(sh => sh.HistoryStatus == UserProgramState.Completed && !sh.IsSynchronized);

                if (hasUnsyncedCompletion)
                {
                    TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer(false));
                }
            }
        }




        /// <summary>
        /// Unlike completion, the server is called first. The local status changes to Started only
        /// after the server reports Success, so a failed call leaves the database untouched.
        /// </summary>
        public async Task<ResponseWrapper<bool>> StartProgramAsync()
        {
            var currentStatus = _programDbService.GetUserProgramStatus(UserProgramStatusId);
            if (currentStatus == null)
            {
                // No local status row means there is nothing to start, reported as
                // ServiceUnavailable with a false result.
                return new ResponseWrapper<bool>(NetworkStatus.ServiceUnavailable) { Result = false };
            }

            var startResult = await _programApiService.StartProgram(MemberLocalState.SsoId, MemberLocalState.PartyId, _programId, UserProgramStatusId).ConfigureAwait(false);
            if (NetworkStatus.Success == startResult.Status)
            {
                // Each state change is a new history entry with a freshly generated id.
                var status = _programDbService.ChangeProgramStatus(currentStatus, Guid.NewGuid(), UserProgramState.Started);
                OnStatusDetailsChanged(_programDbService.GetUserProgramStatusWithChildren(UserProgramStatusId));
                // The listener is told after the cache and event are updated, then the last
                // activity time is stamped.
                _onProgramStatusChangedListener?.OnStatusChanged(UserProgramStatusId, status);
                UpdateProgramLastActivityTime();
                return new ResponseWrapper<bool>(startResult.Status) { Result = true };
            }

            return new ResponseWrapper<bool>(startResult.Status) { Result = false };
        }

        /// <summary>
        /// Runs on a worker thread and records completion locally first, passing false as the
        /// fourth argument. The server push is started without waiting, so the call succeeds
        /// offline. It returns the new history entry id.
        /// </summary>
        public Task<Guid> CompleteProgramAsync()
        {
            return Task.Run(() =>
            {
                var currentStatus = _programDbService.GetUserProgramStatus(UserProgramStatusId);
                var dbItem = _programDbService.ChangeProgramStatus(currentStatus, Guid.NewGuid(), UserProgramState.Completed, false);
                TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer());
                OnStatusDetailsChanged(_programDbService.GetUserProgramStatusWithChildren(UserProgramStatusId));
                _onProgramStatusChangedListener?.OnStatusChanged(UserProgramStatusId, dbItem);
                UpdateProgramLastActivityTime();
                return dbItem.UserProgramStatusHistoryId;
            }
            );
        }


        /// <summary>
        /// Reads from the cached status when one is loaded, otherwise straight from the database.
        /// Returns null when no item exists for the session group.
        /// </summary>
        public DBActiveSessionGroupItem GetActiveSessionGroupItem(Guid sessionGroupId)
        {
            if (_userProgramStatus != null)
            {
                return _userProgramStatus.ActiveSessionGroupItems.FirstOrDefault(x => x.SessionGroupId == sessionGroupId);
            }

            return _programDbService.GetActiveSessionContentItem(sessionGroupId, UserProgramStatusId);
        }



        /// <summary>
        /// Upserts the active content for a session group. A new item is inserted when none exists;
        /// otherwise the found item's content id and state are overwritten in place.
        /// </summary>
        public void UpdateActiveSessionContentId(Guid sessionGroupId, Guid sessionContentId, ActiveSessionGroupItemState state)
        {
            var activeSession = GetActiveSessionGroupItem(sessionGroupId);

            if (activeSession == null)
            {
                activeSession = new DBActiveSessionGroupItem(UserProgramStatusId, sessionGroupId, sessionContentId, state);
                _programDbService.SaveActiveSessionContentItem(activeSession);

                // Re-read after saving so the cached list holds the instance the database returns.
                activeSession = _programDbService.GetActiveSessionContentItem(sessionGroupId, UserProgramStatusId);
                // The cached list is updated only when _userProgramStatus is loaded; otherwise the
                // stored item is read from the database on the next lookup.
                _userProgramStatus?.ActiveSessionGroupItems.Add(activeSession);
            }
            else
            {
                activeSession.SessionContentId = sessionContentId;
                activeSession.State = state;
                // The true flag goes with items that already exist, unlike the insert call above.
                _programDbService.SaveActiveSessionContentItem(activeSession, true);
            }
        }

        /// <summary>
        /// Null or empty values are ignored. Others are parsed with the en-US culture, so "72.5"
        /// reads as 72.5 whatever the device locale; text that is not a number throws
        /// FormatException.
        /// </summary>
        public void SaveMeasure(MeasurementType type, string measureValue)
        {
            if (!string.IsNullOrEmpty(measureValue))
            {
                var value = Convert.ToDecimal(measureValue, new CultureInfo("en-US"));
                SaveMeasureInLocalDb(type, value);

                // Only the measures list is reloaded; the rest of the cached status is kept as is.
                _userProgramStatus.UserMeasures = _programDbService.GetUserMeasures(UserProgramStatusId);
                OnStatusDetailsChanged(_userProgramStatus);

                TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer());
            }
        }

        /// <summary>
        /// When nothing is cached, the status is reloaded from the database and the event raised.
        /// The result can still be null if the database has no status.
        /// </summary>
        public DBUserProgramStatus GetUserProgramStatus()
        {
            if (_userProgramStatus == null)
            {//refresh and get from DB
                OnStatusDetailsChanged(_programDbService.GetUserProgramStatusWithChildren(UserProgramStatusId));
            }
            return _userProgramStatus;
        }

        /// <summary>
        /// Starting already-started content only replaces its metadata; passing null metadata sets
        /// MetaData to null. No event is raised and no send is started in that case, and the
        /// existing record's id is returned.
        /// </summary>
        public Guid StartContent(Guid sessionId, Guid sessionContentId, Dictionary<string, string> metadata = null)
        {
            var existingContentStatus = _programDbService.GetUserSessionContentStatus(sessionContentId, UserProgramStatusId);

            if (existingContentStatus != null)
            {
                existingContentStatus.MetaData = metadata?.Select(item => new DBUserSessionContentMetaData(item, existingContentStatus.UserSessionContentStatusId)).ToList();
                _programDbService.UpdateUserSessionContentStatus(existingContentStatus);
                return existingContentStatus.UserSessionContentStatusId;
            }

            var userSessionContentStatusId = Guid.NewGuid();

            // New records are unsynchronized and have no completion date; TryCompleteContentLocal
            // later sets that date.
            var userSessionContentStatus = new DBUserSessionContentStatus
            {
                UserProgramStatusId = UserProgramStatusId,
                SessionContentId = sessionContentId,
                UserSessionContentStatusId = userSessionContentStatusId,
                StartDate = DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                CreatedDate = DateTime.UtcNow,
                SessionId = sessionId,
                IsSynchronized = false,
                MetaData = metadata?.Select(item => new DBUserSessionContentMetaData(item, userSessionContentStatusId)).ToList(),
            };

            _programDbService.InsertUserSessionContenStatus(userSessionContentStatus);


            // The session content list is reloaded from the database so the cache contains the
            // inserted record.
            _userProgramStatus.SessionContentStatuses = _programDbService.GetUserSessionContentStatuses(UserProgramStatusId);
            OnStatusDetailsChanged(_userProgramStatus);
            TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer());

            return userSessionContentStatus.UserSessionContentStatusId;
        }

        /// <summary>
        /// Completes content, refreshes the cache, raises the event and starts a send. Any
        /// exception, including the one thrown for unknown content, is logged and turns into
        /// Guid.Empty.
        /// </summary>
        public Guid CompleteContent(Guid sessionContentId, Dictionary<string, string> metaData = null)
        {
            try
            {
                // Returns the id of the session content status that was created or updated.
                Guid result = TryCompleteContentLocal(sessionContentId, UserProgramStatusId, metaData);

                _userProgramStatus.SessionContentStatuses = _programDbService.GetUserSessionContentStatuses(UserProgramStatusId);

                OnStatusDetailsChanged(_userProgramStatus);
                TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer());

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Create new program goal (for example custom text user type on Your Daily Goals screen) and store this goal.
        /// In case Session Content is without action youTube video, etc) it will be marked as completed as well.
        /// </summary>
        /// <param name="programGoalSetId">for manually created new user goal, passes null</param>
        /// <param name="sessionContentId">Session Content Id. Where new goal has been created</param>
        public Guid CreateProgramGoal(Guid? programGoalSetId, Guid sessionContentId, string goalText)
        {
            // Completes the owning content first, then stores the goal. Unknown content throws
            // before the goal is built, so no goal is saved and Guid.Empty is returned.
            try
            {
                TryCompleteContentLocal(sessionContentId, UserProgramStatusId);

                // New goals are flagged IsUpdated = true with OrderBy 0; EditProgramGoal instead
                // sets IsUpdated to false.
                var userProgramGoal = new DBUserProgramGoal
                {
                    ProgramGoalSetId = programGoalSetId,
                    GoalText = goalText,
                    IsSynchronized = false,
                    IsUpdated = true,
                    ProgramId = _programId,
                    OrderBy = 0,
                    UserProgramGoalId = Guid.NewGuid(),
                    UserProgramStatusId = UserProgramStatusId,
                    SessionContentId = sessionContentId
                };

                _programDbService.SetUserProgramGoal(userProgramGoal);

                // Reloads the full goal list so the new goal appears in the cached status.
                _userProgramStatus.UserProgramGoals = _programDbService.GetAllUserProgramGoals(UserProgramStatusId);

                OnStatusDetailsChanged(_userProgramStatus);
                TaskHelper.RunNotAwaited(_programSynchronizer.SendToServer());

                return userProgramGoal.UserProgramGoalId;
            }
            catch (NullReferenceException ex)
            {
                Logger.Error(ex.TraceMessage());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Marks the passed goal unsynchronized before saving so the next SendToServer includes it.
        /// The cached list is reloaded rather than patched.
        /// </summary>
        public void EditProgramGoal(DBUserProgramGoal programGoal)
        {
            programGoal.IsSynchronized = false;
            programGoal.IsUpdated = false;
            this._programDbService.SetUserProgramGoal(programGoal);

            this._userProgramStatus.UserProgramGoals = this._programDbService.GetAllUserProgramGoals(this.UserProgramStatusId);

            OnStatusDetailsChanged(this._userProgramStatus);
            TaskHelper.RunNotAwaited(this._programSynchronizer.SendToServer());
        }

        /// <summary>
        /// Add SessionGroupGoal to where it is defined in place. Rhomboidal template, Pushups or other pre-set templates with unique GoalText (can be null)
        /// Once created it's never deleting from DB.
        /// Will automatically complete Node because of grouping.
        /// </summary>
        /// <param name="sessionGroupId">the only current Session Group Id is a part of content types with different grouping settings. </param>
        /// <param name="goalText">Non-editable, readonly text</param>
        /// <param name="sessionGroupGoalSetId">Unique goal template id. Rhomboidal, Pushups, etc</param>
        /// <param name="sessionContentId">id of Mobile SessionContent type of SessionGroupGoal. Will automatically complete Node because of grouping</param>
        public Guid AddUserSessionGroupGoal(Guid sessionGroupId, string goalText, Guid? sessionGroupGoalSetId, Guid sessionContentId)
        {
            // Completes the content, then reads the session group only to copy its OrderBy onto
            // the goal. A missing group throws NullReferenceException, which is logged and returns
            // Guid.Empty.
            try
            {
                this.TryCompleteContentLocal(sessionContentId, this.UserProgramStatusId);

                var sessionGroup = _programDbService.GetSessionGroupById(sessionGroupId);
                var goal = new DBUserSessionGroupGoal
                {
                    SessionGroupId = sessionGroupId,
                    GoalText = goalText,
                    SessionGroupGoalSetId = sessionGroupGoalSetId,
                    UserProgramStatusId = this.UserProgramStatusId,
                    IsSynchronized = false,
                    OrderBy = sessionGroup.OrderBy,
                    UserSessionGroupGoalId = Guid.NewGuid()
                };
                _programDbService.SaveUserSessionGroupGoal(goal);

                _userProgramStatus.UserSessionGroupGoals = this._programDbService.GetAllSessionGroupGoals(UserProgramStatusId);

                this.OnStatusDetailsChanged(this._userProgramStatus);
                TaskHelper.RunNotAwaited(this._programSynchronizer.SendToServer());
                return goal.UserSessionGroupGoalId;
            }
            catch (NullReferenceException ex)
            {
                Logger.Error(ex.TraceMessage());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Records one yes/no result for the goal of a session. Content completion is written
        /// before the goal lookup, so it stays stored even when no goal exists for the session and
        /// Guid.Empty is returned.
        /// </summary>
        public Guid TrackUserSessionGroupGoal(Guid sessionId, Guid sessionContentId, bool result)
        {
            try
            {
              // The boolean is stored as text: true gives "yes", false gives "no".
              var goalResult = (result) ? "yes" : "no";

                this.TryCompleteContentLocal(sessionContentId, UserProgramStatusId);

                var userSessionGroupGoal = this._programDbService.GetUserSessionGroupGoalBySession(sessionId, UserProgramStatusId);
                var goal = new DBUserSessionGroupGoalHistory
                {
                    CreatedDate = DateTime.UtcNow,
                    ModifiedDate = DateTime.UtcNow,
                    TrackingDate = DateTime.UtcNow,
                    UserSessionGroupGoalHistoryId = Guid.NewGuid(),
                    GoalResult = goalResult,
                    IsSynchronized = false,
                    SessionContentId = sessionContentId,
                    UserSessionGroupGoalId = userSessionGroupGoal.UserSessionGroupGoalId
                };
                _programDbService.TrackUserSessionGroupGoal(goal);

                // Reloads all session group goals so the new history entry reaches the cache
                // through its goal.
                _userProgramStatus.UserSessionGroupGoals = this._programDbService.GetAllSessionGroupGoals(UserProgramStatusId);

                OnStatusDetailsChanged(this._userProgramStatus);
                TaskHelper.RunNotAwaited(this._programSynchronizer.SendToServer());
                return goal.UserSessionGroupGoalHistoryId;
            }
            catch (NullReferenceException ex)
            {
                Logger.Error(ex.TraceMessage());
                return Guid.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage());
                return Guid.Empty;
            }
        }




        /// <summary>To update LastActivityDate in local DB. To improve skill to continue your Program</summary>
        public void UpdateProgramLastActivityTime()
        {
            // One timestamp is used for the database, the cache and the listener, so all three
            // agree.
            var actualActivityDate = DateTime.UtcNow;
            _programDbService.UpdateLastActivity(this.UserProgramStatusId, actualActivityDate);
            _userProgramStatus.LastActivityDate = actualActivityDate;

            _onProgramStatusChangedListener?.OnLastActivityDateChanged(this.UserProgramStatusId, actualActivityDate);
        }




        /// <summary>For fetching training info data. Takes all SessionContentStatuses from Local metadata and gets appropriate results from service. </summary>
        public async Task<List<T>> GetWorkoutResultsForTasksAsync<T>(List<DBUserSessionContentStatus> userSessionContentStatuses)
            where T : IWorkoutResult
        {
            // Collects the values of every metadata entry keyed LocalKey or RemoteKey across all
            // given statuses. Both kinds of id go to the workout service in a single request.
            var ids = userSessionContentStatuses.SelectMany(c => c.MetaData.Where(md => md.Key == Models.Constants.LocalKey || md.Key == Models.Constants.RemoteKey)).Select(mdi => mdi.Value).ToList();

            var result = await _workoutService.GetWorkoutResultsAsync<T>(ids).ConfigureAwait(false);

            // A failed service call yields an empty list, so callers cannot tell a failure from
            // having no results.
            return result.Success ? result.Result : new List<T>();
        }



        /// <summary>
        /// Any earlier selection is canceled first, so at most one subscription and one task tuple
        /// are active.
        /// </summary>
        public void OnWorkoutForTaskSelected(Guid sessionId, Guid sessionContentId, int workoutTemplateId)
        {
            //just for sure of reuse DataManager
            if (_taskForWorkoutInfo != null)
            {
                this.OnWorkoutForTaskCanceled();
            }

            _taskForWorkoutInfo = new Tuple<Guid, Guid, int>(sessionId, sessionContentId, workoutTemplateId);

            _workoutSessionSubscribeToken = _messenger.Subscribe<CardioWorkoutEventsMessage>(this.OnWorkoutForTaskEventMessage);
        }

        /// <summary>
        /// Clears the selected task and drops the messenger subscription when one exists.
        /// </summary>
        public void OnWorkoutForTaskCanceled()
        {
            _taskForWorkoutInfo = null;

            if (_workoutSessionSubscribeToken != null)
            {
                _messenger.Unsubscribe<CardioWorkoutEventsMessage>(_workoutSessionSubscribeToken);
            }
        }

        /// <summary>
        /// Handles cardio workout messages for the selected task. A cancel of any workout starts
        /// the content without metadata and ends tracking. Start and finish count only when the
        /// message template matches the selected template. A start records the workout's local key
        /// as metadata and keeps listening.
        /// </summary>
        private void OnWorkoutForTaskEventMessage(CardioWorkoutEventsMessage message)
        {
            var sessionId = _taskForWorkoutInfo.Item1;
            var sessionContentId = _taskForWorkoutInfo.Item2;
            var workoutTemplateId = _taskForWorkoutInfo.Item3;

            if (message.State == CardioWorkoutEventsMessage.SessionState.Canceled)
            {
                this.StartContent(sessionId, sessionContentId);
                this.OnWorkoutForTaskCanceled();
                return;
            }

            if (message.State == CardioWorkoutEventsMessage.SessionState.Started && message.TemplateId == workoutTemplateId)
            {
                this.StartContent(
                    sessionId,
                    sessionContentId,
                    new Dictionary<string, string>
                    {
                        [Models.Constants.LocalKey] = message.LocalKey,
                    });
                return;
            }

            if (message.State == CardioWorkoutEventsMessage.SessionState.Finished && message.TemplateId == workoutTemplateId)
            {
                // Finishing stores the local key on completion so GetWorkoutResultsForTasksAsync
                // can find the result later. Completion is also published to other listeners
                // before tracking ends.
                this.CompleteContent(
                    sessionContentId,
                    new Dictionary<string, string>
                    {
                        [Models.Constants.LocalKey] = message.LocalKey,
                    });

                _messenger.Publish(new OnCompleteContentMessage(this, sessionContentId));

                this.OnWorkoutForTaskCanceled();
                return;
            }
        }




        /// <summary>
        /// Callback from ProgramSynchronizer once a sync has stored its result; the synced status
        /// becomes the cache.
        /// </summary>
        public void OnStatusSyncronizationFinished(DBUserProgramStatus status)
        {
            this.OnStatusDetailsChanged(status);
        }

        /// <summary>
        /// The only place the cached status is replaced, and it always raises the event afterwards.
        /// </summary>
        private void OnStatusDetailsChanged(DBUserProgramStatus status)
        {
            _userProgramStatus = status;
            OnStatusDetailsChangedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Checked in this order: program, then status, then age. A missing program therefore
        /// reports ProgramNotLoaded even when no status is loaded either.
        /// </summary>
        private DataState ProgramDataState
        {
            get
            {
                if (_programDetailsManager.Program == null)
                {
                    return DataState.ProgramNotLoaded;
                }
                if (_userProgramStatus == null)
                {
                    return DataState.StatusNotLoaded;
                }
                if (IsStatusExpired)
                {
                    return DataState.StatusExpired;
                }
                return DataState.UpToDate;
            }
        }

        /// <summary>
        /// True when any session content in any session of any group is of type Run; a null program
        /// counts as having none.
        /// </summary>
        private bool ProgramHasRunTasks(DBProgram program)
        {
            if (program == null)
            {
                return false;
            }

            var sessions = program.SessionGroups.SelectMany(sg => sg.Sessions);
            var content = sessions.SelectMany(s => s.SessionContent);
            var array = content.Where(sc => sc.ContentType == ContentType.Run);

            if (array.Any())
            {//no workout info fetched or getting stale
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when nothing needed fetching. Otherwise it returns the result of the
        /// training-data fetch.
        /// </summary>
        private async Task<bool> PrepareExtraDataForProgramAsync(DBProgram program)
        {
            var result = true;

            if (ProgramHasRunTasks(program) && (TrainingDataStateInfo.NotLoaded == _workoutService.DataStateInfo))
            {
                // Training data is fetched only while the workout service reports NotLoaded; a failed
                // fetch fails the whole preparation.
                result = result && await _workoutService.FetchTrainingDataAsync();
            }

            return result;
        }

        /// <summary>
        /// Stores each value as a new active, certified, unsynchronized measure dated now, and
        /// returns the id from the database service.
        /// </summary>
        private Guid SaveMeasureInLocalDb(MeasurementType type, decimal measureValue)
        {
            var newMeasure = new DBUserMeasure
            {
                UserMeasureId = Guid.NewGuid(),
                MeasureValue = measureValue,
                MeasurementType = type,
                MeasureDate = DateTime.UtcNow,
                IsSynchronized = false,
                Active = true,
                Certified = true,
                UserProgramStatusId = this.UserProgramStatusId
            };

            return _programDbService.SaveMeasure(newMeasure);
        }

        /// <summary>
        /// Marks content completed in the database, creating the status record when the content was
        /// never started. Unknown content throws NullReferenceException, which callers catch. The
        /// session content cache is reloaded here, but raising the event and sending are left to
        /// the callers.
        /// </summary>
        private Guid TryCompleteContentLocal(Guid sessionContentId, Guid userProgramStatusId, Dictionary<string, string> metadata = null)
        {
            var sessionContent = this._programDbService.GetSessionContent(sessionContentId);
            if (sessionContent == null)
            {
                throw new NullReferenceException("SessionContent was not found.");
            }

            var sessionContentStatus = this._programDbService.GetUserSessionContentStatus(sessionContentId, userProgramStatusId);
            if (sessionContentStatus == null)
            {
                Logger.Warn($"Try to complete sessionContent without start it. {sessionContentId}");

                var userSessionContentStatusId = Guid.NewGuid();

                // Content completed without a start gets equal start and completion times and
                // takes its session id from the session content.
                sessionContentStatus = new DBUserSessionContentStatus
                {
                    UserProgramStatusId = userProgramStatusId,
                    SessionContentId = sessionContentId,
                    UserSessionContentStatusId = userSessionContentStatusId,
                    StartDate = DateTime.UtcNow,
                    ModifiedDate = DateTime.UtcNow,
                    CreatedDate = DateTime.UtcNow,
                    CompletionDate = DateTime.UtcNow,
                    SessionId = sessionContent.SessionId,
                    MetaData = metadata?.Select(item => new DBUserSessionContentMetaData(item, userSessionContentStatusId)).ToList(),
                    IsSynchronized = false,
                };

                this._programDbService.InsertUserSessionContenStatus(sessionContentStatus);
            }
            else
            {
                sessionContentStatus.CompletionDate = DateTime.UtcNow;
                sessionContentStatus.IsSynchronized = false;
                // Metadata is replaced, not merged, so completing without metadata clears what
                // StartContent stored.
                sessionContentStatus.MetaData = metadata?.Select(item => new DBUserSessionContentMetaData(item, sessionContentStatus.UserSessionContentStatusId)).ToList();

                this._programDbService.UpdateUserSessionContentStatus(sessionContentStatus);
            }

            // Reloads using the manager's own status id rather than the parameter; every shown
            // caller passes UserProgramStatusId, so the two agree.
            this._userProgramStatus.SessionContentStatuses = this._programDbService.GetUserSessionContentStatuses(this.UserProgramStatusId);

            return sessionContentStatus.UserSessionContentStatusId;
        }

    }
}
