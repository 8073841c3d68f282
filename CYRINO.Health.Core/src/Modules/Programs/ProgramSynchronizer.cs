/*
 * Keeps one user's program progress in step with the server for a single program status record
 * fixed at construction. SendToServer runs an upload on a worker task that pushes locally stored,
 * not-yet-synchronized changes in a fixed order and marks each record synchronized as the server
 * accepts it. DownloadFromServer fetches the server's status, waits first for any running upload,
 * and then starts another upload. Both paths share the upload task, its last network status, a
 * re-run flag and a failure counter. A request that arrives during an upload sets the flag so the
 * running loop makes another pass, and a failed pass raises the counter, which sets an
 * exponentially growing delay before a retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Mobile.Logging;
using CYRINO.ProgramService.Dto;
using CYRINO.Mobile.Util;
using LogLevel = CYRINO.Mobile.Logging.LogLevel;

namespace CYRINO.Health.Core.Modules.Programs
{

    /// <summary>
    /// One instance serves one user program status; PartyId, ProgramId and UserProgramStatusId are
    /// fixed at construction and are reused for the server calls and database lookups below.
    /// </summary>
    public class ProgramSynchronizer
    {
        #region Constants

        /// <summary>
        /// Bound that MaxRetriesRiched compares with the failure counter.
        /// </summary>
        private const int MaxSyncAttempts = 5;
        /// <summary>
        /// Passed as the retry argument to the start, goal, goal-history and measure API calls; the
        /// content-completion, program-completion and status-download calls do not take it.
        /// </summary>
        private const int SyncRetryCount = 1;

        #endregion Constants

        #region Private Fields

        /// <summary>
        /// Non-null only while a download is pending; every DownloadFromServer call in that window
        /// returns this source's task, and SetDownloadResult completes and clears it so the next
        /// call starts a fresh download.
        /// </summary>
        private TaskCompletionSource<NetworkStatus> _downloadCompletionSource;
        /// <summary>
        /// Set by TrySendToServer to the running upload and cleared in its finally block;
        /// DownloadImpl awaits it when non-null so the server status is read only after local
        /// changes have been sent.
        /// </summary>
        private Task<NetworkStatus> _syncToServerTask;
        /// <summary>
        /// Status of the most recent upload pass; it starts as Success, and an Unauthorized value
        /// makes the next upload re-authorize before sending anything.
        /// </summary>
        private NetworkStatus _syncToServerTaskNetworkStatus = NetworkStatus.Success;
        /// <summary>
        /// Re-run flag for the loop in TrySendToServer: a SendToServer call made while an upload is
        /// running sets it, and the loop makes another full pass while it is true.
        /// </summary>
        private bool _isNeedToSync;

        private readonly IProgramDbService _db;
        private readonly IProgramApiService _api;
        private readonly IMembershipService _membershipService;
        private readonly IWorkoutService _workoutService;
        /// <summary>
        /// Number of consecutive upload passes that ended with a non-success status; it decides
        /// whether a retry is scheduled and how long it waits, and it returns to zero after a
        /// successful send or a refused authorization.
        /// </summary>
        private int _sendToServerRetryAttemptNumber;
        /// <summary>
        /// Set while a delayed retry is waiting, so failures that finish during the wait do not
        /// schedule a second retry.
        /// </summary>
        private bool _retryIsScheduled;

        #endregion Fields

        #region Public Fields

        /// <summary>
        /// Tag passed to every log call in this class.
        /// </summary>
        public static readonly string ProgramSynchronizerLoggerTag = "Tag.ProgramSynchronizer";
        #endregion Fields
        #region Public Properties

        public Guid ProgramId { get; }
        public Guid UserProgramStatusId { get; }
        public int PartyId { get; }
        /// <summary>
        /// DateTime.MinValue until the first successful status download, then the UTC time of the
        /// most recent one; it is updated even when storing the downloaded status failed.
        /// </summary>
        public DateTime StatusLoadDateTime { get; private set; } = DateTime.MinValue;

        #endregion Properties
        

        #region Constructors

        /// <summary>
        /// Notified after each successful upload pass with the status record and its children
        /// reloaded from the database; when null, nothing is notified.
        /// </summary>
        private readonly IOnUserProgramContentStatusChangedListener _statusSyncFinishedListener;
        public ProgramSynchronizer(int partyId,
            Guid programId,
            Guid userProgramStatusId,
            IProgramDbService dbService,
            IProgramApiService apiService,
            IMembershipService membershipService,
            IWorkoutService workoutService,
            IOnUserProgramContentStatusChangedListener listener)
        {
            ProgramId = programId;
            PartyId = partyId;
            UserProgramStatusId = userProgramStatusId;

            _db = dbService;
            _api = apiService;
            _membershipService = membershipService;
            _workoutService = workoutService;
            _statusSyncFinishedListener = listener;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// True from the start of a SendToServer call until its send finishes, before any retry
        /// delay; another call made in this window only records a re-run request.
        /// </summary>
        public bool IsSendingToServerInProgress { get; private set; }
        /// <summary>
        /// True from the start of DownloadImpl until SetDownloadResult runs.
        /// </summary>
        public bool IsDownloadInProgress { get; private set; }

        /// <summary>
        /// Schedule a sync of program contents.
        /// </summary>
        /// <param name="queueNewSync">
        /// If true and sync is already in progress will push a new sync to the queue.
        /// </param>
        /// <returns></returns>
        public async Task SendToServer(bool queueNewSync = true)
        {
            // An upload is already running, so instead of starting another one, ask its loop for
            // one more pass. Passing false clears any earlier request, which makes the running
            // pass the last.
            if (IsSendingToServerInProgress)
            {
                _isNeedToSync = queueNewSync;
                return;
            }

            IsSendingToServerInProgress = true;
            // TrySendToServer returns false both for a non-success network status and for an
            // exception; only a non-success status raises the failure counter, so an exception
            // alone does not lead to a delayed retry.
            var sent = await TrySendToServer().ConfigureAwait(false);
            if (!sent)
            {
                // A failed run drops any pending re-run request so that it does not carry over
                // into the retry.
                _isNeedToSync = false;
            }
            IsSendingToServerInProgress = false;
            if (sent)
            {
                // A success resets the counter, so the next failure starts again with the shortest
                // delay.
                ResetAttemptNumber();
            }
            else
            {
                // Only one delayed retry waits at a time; failures that end during the wait are
                // only logged.
                if(!_retryIsScheduled)
                {
                    Logger.Error($"Sync user content data failed. Retry attempt: {_sendToServerRetryAttemptNumber}", LogLevel.Error, ProgramSynchronizerLoggerTag);
                    if (IsLastTryFailed() && MaxRetriesRiched())
                    {
                        _retryIsScheduled = true;
                        // The delay grows as 2^(n-1) seconds for n consecutive failures: n = 1
                        // waits 1000 ms, n = 3 waits 4000 ms and n = 5 waits 16000 ms.
                        // IsLastTryFailed guarantees that n is at least 1 here, so the exponent is
                        // never negative.
                        await Task.Delay((int)(Math.Pow(2, _sendToServerRetryAttemptNumber - 1) * 1000)).ConfigureAwait(false);
                        // After the wait, retry only if no success has reset the counter in the
                        // meantime and no other upload has started. The retry runs detached, and
                        // its own failure can schedule the next, longer delay.
                        if (IsLastTryFailed() && !IsSendingToServerInProgress)
                        {
                            TaskHelper.RunNotAwaited(SendToServer());
                        }
                        else
                        {
                            if (MaxRetriesRiched())
                            {
                                ResetAttemptNumber();
                            }
                        }
                        // Cleared after the wait whether or not a retry was started, so a later
                        // failure can schedule one again.
                        _retryIsScheduled = false;
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one upload pass in a row has failed.
        /// </summary>
        private bool IsLastTryFailed()
        {
            return _sendToServerRetryAttemptNumber > 0;
        }

        private void ResetAttemptNumber()
        {
            _sendToServerRetryAttemptNumber = 0;
        }

        private bool MaxRetriesRiched()
        {
            return _sendToServerRetryAttemptNumber < MaxSyncAttempts ||
                !(MaxSyncAttempts > _sendToServerRetryAttemptNumber);
        }

        private async Task<bool> TrySendToServer()
        {
            try
            {
                // Setting the flag before the task starts makes the loop below run at least once;
                // SendToServer calls that arrive later set it again to request more passes.
                _isNeedToSync = true;

                _syncToServerTask = Task.Run(async () =>
                {
                    Logger.Debug($"Program Sync Started UPSID:{UserProgramStatusId}", LogLevel.Debug, ProgramSynchronizerLoggerTag);
                    // The previous pass was refused as unauthorized, so the party is authorized
                    // first. A network failure here returns that status without syncing. A refused
                    // authorization returns Unauthorized and zeroes the counter, so no delayed
                    // retry follows.
                    if (_syncToServerTaskNetworkStatus == NetworkStatus.Unauthorized)
                    {
                        AuthorizationResult result = await _membershipService.AuthorizeAsync(PartyId);
                        if (result.NetStatus != NetworkStatus.Success)
                        {
                            _isNeedToSync = false;
                            return result.NetStatus;
                        }
                        if (result.AuthStatus != AuthorizationStatus.Success)
                        {
                            _isNeedToSync = false;
                            _sendToServerRetryAttemptNumber = 0;
                            return NetworkStatus.Unauthorized;
                        }
                    }

                    while (_isNeedToSync)
                    {
                        // The flag is cleared before the pass so that a request arriving during
                        // SynchronizeContents reads as true when the loop condition is checked
                        // again. For example, if another change calls SendToServer while pass 1
                        // runs, the flag flips to true and pass 2 sends that change.
                        _isNeedToSync = false;

                        var networkStatus = await SynchronizeContents().ConfigureAwait(false);
                        _syncToServerTaskNetworkStatus = networkStatus;
                        // A failing pass stops the loop, counts one more failure and leaves its
                        // status in the field, where an Unauthorized value triggers
                        // re-authorization on the next run.
                        if (_syncToServerTaskNetworkStatus != NetworkStatus.Success)
                        {
                            _isNeedToSync = false;
                            _sendToServerRetryAttemptNumber++;
                            break;
                        }
                        else
                        {
                            _statusSyncFinishedListener?.OnStatusSyncronizationFinished(_db.GetUserProgramStatusWithChildren(UserProgramStatusId));
                        }
                    }

                    // After one or more successful passes this is Success; after a failure it is
                    // that pass's status.
                    return _syncToServerTaskNetworkStatus;
                });

                var status = await _syncToServerTask.ConfigureAwait(false);
                Logger.Debug($"Program Sync Completed {status} UPSID:{UserProgramStatusId}", LogLevel.Debug, ProgramSynchronizerLoggerTag);
                // This returns true only when the task finishes with a Success status. A
                // non-success status or an exception makes SendToServer take the failure
                // branch.
                return status == NetworkStatus.Success;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.TraceMessage("Sync user content data failed."), LogLevel.Error, ProgramSynchronizerLoggerTag);
                return false;
            }
            finally
            {
                // Cleared even after an exception, so DownloadImpl never waits on a finished
                // upload.
                _syncToServerTask = null;
            }
        }

        /// <summary>
        /// Starts a download only when none is pending; later callers share the pending task. That
        /// task is completed through SetDownloadResult with a network status and does not fault,
        /// because DownloadImpl catches exceptions and reports Undefined.
        /// </summary>
        public Task<NetworkStatus> DownloadFromServer()
        {

            if (_downloadCompletionSource == null)
            {
                _downloadCompletionSource = new TaskCompletionSource<NetworkStatus>();
                // The local copy is returned because DownloadImpl runs synchronously until its
                // first await and can reach SetDownloadResult, which nulls the field, before this
                // method returns.
                var completionSource = _downloadCompletionSource;

                TaskHelper.RunNotAwaited(DownloadImpl());
                return completionSource.Task;
            }
            else
            {
                return _downloadCompletionSource.Task;
            }
        }
        private async Task DownloadImpl()
        {
            try
            {
                IsDownloadInProgress = true;
                NetworkStatus status;
                // An upload is running, so wait for it; the downloaded status then reflects the
                // local changes. If the upload failed, its status is reported instead of
                // downloading.
                if (IsSyncToServerNotComplete)
                {
                    status = await _syncToServerTask.ConfigureAwait(false);
                    if (status != NetworkStatus.Success)
                    {
                        SetDownloadResult(status);
                        return;
                    }
                }
                status = (await SyncUserProgramStatusAsync().ConfigureAwait(false)).Status;
                SetDownloadResult(status);
                // A successful download is followed by a detached upload; when nothing is
                // unsynchronized, that pass sends nothing, still ends in Success and notifies the
                // listener.
                if (status == NetworkStatus.Success)
                {
                    TaskHelper.RunNotAwaited(SendToServer());
                }
            }
            catch (Exception e)
            {
                AnalyticsEx.TrackException(e, false, "Sync user content status data failed");
                Logger.Error(e.TraceMessage("Sync user content status data failed"), LogLevel.Error, ProgramSynchronizerLoggerTag);
                // Any exception completes the shared task with Undefined, so waiting callers are
                // always released.
                SetDownloadResult(NetworkStatus.Undefined);
            }
        }

        private bool IsSyncToServerNotComplete => _syncToServerTask != null;

        private void SetDownloadResult(NetworkStatus status)
        {
            // Completes the pending task, then clears the field so the next DownloadFromServer
            // call starts a new download.
            _downloadCompletionSource?.SetResult(status);
            _downloadCompletionSource = null;
            IsDownloadInProgress = false;
        }

        #endregion Public Methods

        #region Private Methods

        private Task<ResponseWrapper<bool>> SyncUserProgramStatusAsync()
        {
            // Overload without cancellation, used by DownloadImpl.
            return SyncUserProgramStatusAsync(CancellationToken.None);
        }

        private async Task<ResponseWrapper<bool>> SyncUserProgramStatusAsync(CancellationToken token)
        {
            var response = await _api.GetUserProgramStatusDetails(_membershipService.GetMemberState(PartyId).SsoId, 
                ProgramId, 
                PartyId, 
                UserProgramStatusId, token);

            // Only a successful response is stored. On failure, the response's status is passed
            // back with Result false, and the stored status and StatusLoadDateTime stay unchanged.
            if (response.Success)
            {
                var programStatus = response.Result;
                try
                {
                    // Saving runs on a worker thread; a cancelled or failing save is only logged,
                    // so the method still reports Result true and updates StatusLoadDateTime.
                    await Task.Run(() =>
                    {
                        _db.SaveProgramStatus(programStatus);
                    }, token);
                }
                catch (TaskCanceledException ex)
                {
                    Logger.Debug($"Task SyncUserProgramStatusAsync was canceled: {ex}", LogLevel.Debug, ProgramSynchronizerLoggerTag);
                }
                catch (Exception ex)
                {
                    Logger.Error($"SyncUserProgramStatusAsync failed with exception: {ex}", LogLevel.Error, ProgramSynchronizerLoggerTag);
                }
                StatusLoadDateTime = DateTime.UtcNow;

                return new ResponseWrapper<bool>(response.Status) { Result = true };
            }

            return new ResponseWrapper<bool>(response.Status) { Result = false };
        }

        /// <summary>
        /// Looks in the stored status history for a completed program state the server has not yet
        /// received. If one exists, it starts a detached upload, whose final step in
        /// SynchronizeContents sends the completion. Database errors are logged and tracked, not
        /// rethrown.
        /// </summary>
        public void SyncCompletedProgram()
        {
            try
            {
                var programStatusHistory = _db.GetProgramStatusHistories(UserProgramStatusId);

                if (programStatusHistory.Any((sh) => { return (sh.HistoryStatus == UserProgramStatus.UserProgramStates.Completed && !sh.IsSynchronized); }))
                {
                    TaskHelper.RunNotAwaited(SendToServer());
                }
            }
            catch (Exception exception)
            {
                AnalyticsEx.TrackException(exception, false, exception.TraceMessage("SyncCompletedProgram failed."));
                Logger.Error(exception.TraceMessage("SyncCompletedProgram failed."), LogLevel.Error, ProgramSynchronizerLoggerTag);
            }
        }

        /// <summary>
        /// Synchronizes not synchronized Program's contents
        /// </summary>
        /// <returns></returns>
        private async Task<NetworkStatus> SynchronizeContents()
        {
            // Sends, in this order: session content starts and completions, new session group
            // goals, session group goal histories, program goals, program goal histories,
            // measures, and finally the program completion. The first failed request returns its
            // status at once, so later items wait for the next pass, while items already sent stay
            // marked synchronized. Returns Success only when every step was sent or skipped.
            var sessionContentStatusesToSync = _db.GetNotSynchronizedSessionContents(UserProgramStatusId);
            if (sessionContentStatusesToSync.Any())
            {
                Logger.Trace($"SessionContents to sync found: {sessionContentStatusesToSync.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (var sessionContentStatus in sessionContentStatusesToSync)
                {
                    // starting or completing session contents
                    if (sessionContentStatus.CompletionDate != null)
                    {
                        // Run-task contents carry a workout result reference that is sent to the
                        // server as a remote key.
                        if (_db.IsRunTask(sessionContentStatus.SessionContentId))
                        {
                            //starting new workout
                            var localResultId = sessionContentStatus.MetaData.FirstOrDefault(md => md.Key == Models.Constants.LocalKey)?.Value;
                            var remoteResultId = sessionContentStatus.MetaData.FirstOrDefault(md => md.Key == Models.Constants.RemoteKey)?.Value;

                            // While only the local workout key is known, look up the workout's
                            // remote key; once found, it replaces the local key in the stored
                            // metadata, so later passes need no lookup.
                            if (!string.IsNullOrEmpty(localResultId))
                            {
                                remoteResultId = _workoutService.FindWorkoutResultByLocalKey(PartyId, localResultId)?.RemoteKey;

                                if (!string.IsNullOrEmpty(remoteResultId))
                                {
                                    sessionContentStatus.RemoveFromMetaData(Models.Constants.LocalKey);
                                    sessionContentStatus.AddToMetaData(Models.Constants.RemoteKey, remoteResultId);

                                    _db.UpdateUserSessionContentStatus(sessionContentStatus);
                                }
                            }

                            // With no remote key yet, this content is skipped and stays
                            // unsynchronized for a later pass, and the contents after it are still
                            // processed.
                            if (string.IsNullOrEmpty(remoteResultId))
                            {
                                continue;
                            }

                            // sync workout session content status
                            ResponseWrapper<bool> contentResponseStatus = await SyncCompleteContent(
                                    sessionContentStatus.SessionContentId,
                                    sessionContentStatus.MetaData.ToDictionary(x => x.Key, x => x.Value));

                            if (!contentResponseStatus.Success)
                            {
                                return contentResponseStatus.Status;
                            }
                        }
                        else
                        {
                            // Other completed contents are sent without metadata.
                            var contentResponse = await SyncCompleteContent(sessionContentStatus.SessionContentId, null);
                            if (!contentResponse.Success)
                            {
                                return contentResponse.Status;
                            }
                        }
                    }
                    else
                    {
                        ResponseWrapper<bool> contentResponse = await SyncStartContent(sessionContentStatus.SessionContentId);

                        if (!contentResponse.Success)
                        {
                            return contentResponse.Status;
                        }
                    }
                }
            }
            var allSessionGroupGoals = _db.GetAllSessionGroupGoals(UserProgramStatusId); // <- this later used to sync histories.
            var sessionGroupGoals = _db.GetNonSynchronizedSessionGroupGoals(UserProgramStatusId);
            if (sessionGroupGoals.Any())
            {
                Logger.Trace($"Goals to sync found: {sessionGroupGoals.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (var sessionGroupGoal in sessionGroupGoals)
                {
                    // Each accepted goal is stored again with the id assigned by the server.
                    ResponseWrapper<Guid> response = await AddUserSessionGroupGoalAsync(sessionGroupGoal, CancellationToken.None);
                    if (!response.Success)
                    {
                        return response.Status;
                    }
                }
            }

            // looping trough session groups goals
            if (allSessionGroupGoals.Any(goal => _db.GetNotSyncSessionGroupGoalHistories(goal.UserSessionGroupGoalId).Any()))
            {
                // The logged count is the number of all goals, not of histories; each goal's
                // pending histories are queried again inside the loop.
                Logger.Trace($"SessionGroupGoals to sync found: {allSessionGroupGoals.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (DBUserSessionGroupGoal sessionGroupGoal in allSessionGroupGoals)
                {
                    var sessionGroupGoalHistories = _db.GetNotSyncSessionGroupGoalHistories(sessionGroupGoal.UserSessionGroupGoalId);
                    foreach (var sessionGroupGoalHist in sessionGroupGoalHistories)
                    {
                        ResponseWrapper<Guid> response = await TrackUserSessionGroupGoalAsync(sessionGroupGoalHist, CancellationToken.None);

                        if (!response.Success)
                        {
                            return response.Status;
                        }
                    }
                }
            }

            // base case: now we should sync UserProgramGoals
            var programGoals = _db.GetNotSyncProgramGoals(UserProgramStatusId); // <---- here we get new goals and goals in metadata set
            // AddUserProgramGoalAsync chooses between the add and the update request by each
            // goal's IsUpdated flag.
            if (programGoals.Any())
            {
                Logger.Trace($"ProgramGoals to sync found: {programGoals.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (var programGoal in programGoals)
                {
                    ResponseWrapper<Guid> response = await AddUserProgramGoalAsync(programGoal, CancellationToken.None);
                    if (!response.Success)
                    {
                        return response.Status;
                    }
                }
            }

            // base case: now we should sync UserGoalHistories
            var allUserProgramGoals = _db.GetAllUserProgramGoals(UserProgramStatusId); // this used to sync histories later.
            // Pending histories are looked up per goal twice: once to decide whether any exist,
            // and again inside the loop.
            if(allUserProgramGoals.Any(goal => _db.GetNotSyncProgramGoalHistories(goal.UserProgramGoalId).Any()))
            {
                Logger.Trace($"ProgramTrackGoals to sync found: {allUserProgramGoals.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (var programGoal in allUserProgramGoals)
                {
                    var trackGoals = _db.GetNotSyncProgramGoalHistories(programGoal.UserProgramGoalId);
                    foreach (var trackGoal in trackGoals)
                    {
                        ResponseWrapper<Guid> response = await TrackUserProgramGoalAsync(trackGoal, CancellationToken.None);

                        if (!response.Success)
                        {
                            return response.Status;
                        }
                    }
                }
            }

            #region sync measures
            // mega case: also we should sync couple of measurements to submit the program if enrolling sessions are with required measures to do them
            var measures = _db.GetNotSyncUserMeasures(UserProgramStatusId);
            // Measures are posted one at a time; each accepted measure replaces its local record.
            if (measures.Any())
            {
                Logger.Trace($"Measures to sync found: {measures.Count}", LogLevel.Info, ProgramSynchronizerLoggerTag);
                foreach (var m in measures)
                {
                    var response = await SaveMeasureToServiceAsync(m);
                    if (!response.Success)
                    {
                        return response.Status;
                    }
                }
            }
            #endregion

            #region sync program status

            // Check that we have completed history status for program and program is not yet synced with server. 
            var completedStatus = _db.GetProgramStatusHistories(UserProgramStatusId).FirstOrDefault((sh) =>
            {
                // Only the first completed, unsynchronized history entry is sent in a pass.
                return (sh.HistoryStatus == UserProgramStatus.UserProgramStates.Completed && !sh.IsSynchronized);
            });

            // congrats, we notify that we done with all contents, goals and now we've completd the program,
            if (completedStatus != null)
            {
                // Runs last, after all contents, goals, histories and measures of this pass have
                // been sent.
                var response = await CompleteProgramAsync(completedStatus);

                if (!response.Success)
                {
                    return response.Status;
                }
            }

            #endregion

            // Reached only when no step returned a failure, including the case where nothing was
            // pending.
            return NetworkStatus.Success;
        }



        /// <summary>
        /// Sends session content start to server
        /// </summary>
        /// <param name="sessionContentId"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<bool>> SyncStartContent(Guid sessionContentId)
        {
            var response = await _api.StartUserSessionContent(
                _membershipService.GetMemberState(PartyId).SsoId,
                PartyId,
                ProgramId,
                UserProgramStatusId,
                sessionContentId,
                CancellationToken.None,
                SyncRetryCount);


            // On success the stored status is read again. It is marked synchronized only if it
            // still has no completion date, so a content completed while the start request was in
            // flight stays pending and its completion is sent on a later pass.
            if (response.Status == NetworkStatus.Success)
            {
                var status = _db.GetUserSessionContentStatus(sessionContentId, UserProgramStatusId);
                if (status.CompletionDate == null)
                {
                    status.IsSynchronized = true;
                    _db.UpdateUserSessionContentStatus(status);
                }

                return new ResponseWrapper<bool>(response.Status) { Result = true };
            }

            return new ResponseWrapper<bool>(response.Status) { Result = false };
        }

        /// <summary>
        /// Sends session content completion to server
        /// </summary>
        /// <param name="sessionContentId"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<bool>> SyncCompleteContent(Guid sessionContentId, Dictionary<string, string> data)
        {
            // prepare mapping: 
            List<MetaData> dataList = new List<MetaData>();

            // Null data, used for contents that are not run tasks, sends an empty metadata list.
            if (data != null)
            {
                dataList.AddRange(data.Select(d => new MetaData { Key = d.Key, Value = d.Value }));
            }

            var response = await _api.CompleteUserSessionContent(_membershipService.GetMemberState(PartyId).SsoId,
                PartyId,
                ProgramId,
                UserProgramStatusId,
                sessionContentId,
                CancellationToken.None,
                dataList);

            // Unlike the start path, a success here always marks the stored status synchronized.
            if (response.Status == NetworkStatus.Success)
            {
                var status = _db.GetUserSessionContentStatus(sessionContentId, UserProgramStatusId);
                status.IsSynchronized = true;

                _db.UpdateUserSessionContentStatus(status);

                return new ResponseWrapper<bool>(response.Status)
                {
                    Result = true
                };
            }

            return new ResponseWrapper<bool>(response.Status) { Result = false };
        }

        /// <summary>
        /// Syncs program goals. 
        /// </summary>
        /// <param name="programGoal"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<Guid>> AddUserProgramGoalAsync(DBUserProgramGoal programGoal, CancellationToken cancelToken)
        {
            var request = new UserProgramGoalRequest
            {
                GoalText = programGoal.GoalText,
                ProgramGoalSetId = programGoal.ProgramGoalSetId,
                SessionContentId = programGoal.SessionContentId,
                UserProgramGoalId = programGoal.UserProgramGoalId,
                UpdateDate = DateTime.UtcNow,
                OrderBy = 0
            };

            // Stays null until an id is known: the update branch uses the local goal id, and
            // otherwise the id comes from the server response.
            Guid? responseUserProgramGoalId = default(Guid?);
            var response = default(ResponseWrapper<object>);

            if (programGoal.IsUpdated)
            {
                response = await _api.AddUserProgramGoal(_membershipService.GetMemberState(PartyId).SsoId,
                    PartyId,
                    ProgramId,
                    UserProgramStatusId,
                    request,
                    cancelToken,
                    SyncRetryCount);
            }
            else
            {
                //update user program goal
                response = await _api.UpdateUserProgramGoal(_membershipService.GetMemberState(PartyId).SsoId,
                    PartyId,
                    ProgramId,
                    UserProgramStatusId,
                    request,
                    cancelToken,
                    SyncRetryCount);
                responseUserProgramGoalId = programGoal.UserProgramGoalId;
            }


            if (response.Status == NetworkStatus.Success)
            {
                // The response result is turned into a string and parsed as a Guid only when the
                // update branch set no id.
                responseUserProgramGoalId = responseUserProgramGoalId ?? response.Result.ToString().ToGuid();
                // A fresh record with IsSynchronized and IsUpdated set is written through
                // SetUserProgramGoal, carrying the resolved id and OrderBy 0.
                var syncProgramGoal = new DBUserProgramGoal
                {
                    GoalText = programGoal.GoalText,
                    ProgramGoalSetId = programGoal.ProgramGoalSetId,
                    OrderBy = 0,
                    UserProgramStatusId = UserProgramStatusId,
                    ProgramId = ProgramId,
                    IsSynchronized = true,
                    IsUpdated = true, //since we sync, now it's set to true
                    UserProgramGoalId = responseUserProgramGoalId.Value, // go from server response
                    SessionContentId = programGoal.SessionContentId
                };

                _db.SetUserProgramGoal(syncProgramGoal);

                return new ResponseWrapper<Guid>(response.Status)
                {
                    Result = responseUserProgramGoalId.Value
                };
            }

            // On failure the local goal is left as it is, so it is sent again on the next pass.
            return new ResponseWrapper<Guid>(response.Status) { Result = Guid.Empty };


        }

        /// <summary>
        /// Syncs goal histories
        /// </summary>
        /// <param name="programGoalHistory"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<Guid>> TrackUserProgramGoalAsync(DBUserProgramGoalHistory programGoalHistory, CancellationToken cancelToken)
        {
            // Posts the history's result against its goal id.
            var response = await _api.TrackUserProgramGoal(
                _membershipService.GetMemberState(PartyId).SsoId,
                PartyId,
                ProgramId,
                UserProgramStatusId,
                programGoalHistory.UserProgramGoalId,
                programGoalHistory.GoalResult,
                cancelToken,
                SyncRetryCount);

            if (response.Status == NetworkStatus.Success)
            {
                // The server's result is parsed as the history's new id; the history is then
                // marked synchronized and stored again with that id.
                var userGoalHistoryId = response.Result.ToString().ToGuid();
                programGoalHistory.UserProgramGoalHistoryId = userGoalHistoryId;
                programGoalHistory.IsSynchronized = true;
                _db.TrackUserProgramGoal(programGoalHistory);

                return new ResponseWrapper<Guid>(response.Status) { Result = userGoalHistoryId };
            }

            return new ResponseWrapper<Guid>(response.Status) { Result = Guid.Empty };
        }

        /// <summary>
        /// Adding Sessiongroupgoal
        /// </summary>
        /// <param name="sessionGroupGoal"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<Guid>> AddUserSessionGroupGoalAsync(DBUserSessionGroupGoal sessionGroupGoal, CancellationToken cancelToken)
        {
            // The request carries the goal set, the text and the current UTC time; the session
            // group id goes as a separate argument.
            var request = new UserSessionGroupGoalRequest
            {
                SessionGroupGoalSetId = sessionGroupGoal.SessionGroupGoalSetId,
                GoalText = sessionGroupGoal.GoalText,
                OrderBy = 0,
                UpdateDate = DateTime.UtcNow
            };

            var response = await _api.AddUserSessionGroupGoal(_membershipService.GetMemberState(PartyId).SsoId,
            PartyId,
            ProgramId,
            UserProgramStatusId,
            sessionGroupGoal.SessionGroupId,
            request,
            cancelToken,
            SyncRetryCount);

            if (response.Status == NetworkStatus.Success)
            {
                // A new synchronized record with the server-assigned id is saved; the input record
                // itself is not changed here.
                var userSessionGroupGoalId = response.Result.ToString().ToGuid();
                var syncSessionGroupGoal = new DBUserSessionGroupGoal
                {
                    GoalText = sessionGroupGoal.GoalText,
                    OrderBy = 0,
                    UserProgramStatusId = UserProgramStatusId,
                    SessionGroupId = sessionGroupGoal.SessionGroupId,
                    SessionGroupGoalSetId = sessionGroupGoal.SessionGroupGoalSetId,
                    UserSessionGroupGoalId = userSessionGroupGoalId, // go from server response
                    IsSynchronized = true
                };

                _db.SaveUserSessionGroupGoal(syncSessionGroupGoal);

                return new ResponseWrapper<Guid>(response.Status) { Result = userSessionGroupGoalId };
            }

            return new ResponseWrapper<Guid>(response.Status) { Result = Guid.Empty };
        }

        /// <summary>
        /// Syncing Group goal session history
        /// </summary>
        /// <param name="sessionGroupGoalHistory"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<ResponseWrapper<Guid>> TrackUserSessionGroupGoalAsync(DBUserSessionGroupGoalHistory sessionGroupGoalHistory, CancellationToken cancellationToken)
        {
            // Sends the history's result together with its goal id and session content id.
            var response = await _api.TrackUserSessionGroupGoal(
            _membershipService.GetMemberState(PartyId).SsoId,
            PartyId,
            ProgramId,
            UserProgramStatusId,
            sessionGroupGoalHistory.UserSessionGroupGoalId,
            sessionGroupGoalHistory.SessionContentId,
            sessionGroupGoalHistory.GoalResult,
            cancellationToken,
            SyncRetryCount);

            if (response.Status == NetworkStatus.Success)
            {
                // Same pattern as program goal histories: the server's id is written onto the
                // history, which is marked synchronized and stored again.
                var userSessionGroupGoalHistoryId = response.Result.ToString().ToGuid();
                sessionGroupGoalHistory.UserSessionGroupGoalHistoryId = userSessionGroupGoalHistoryId;
                sessionGroupGoalHistory.IsSynchronized = true;
                _db.TrackUserSessionGroupGoal(sessionGroupGoalHistory);

                return new ResponseWrapper<Guid>(response.Status) { Result = userSessionGroupGoalHistoryId };
            }

            return new ResponseWrapper<Guid>(response.Status) { Result = Guid.Empty };
        }

        /// <summary>
        /// Sends the completion of the whole program; on success the history entry is passed to
        /// UpdateProgramStatusHistory.
        /// </summary>
        private async Task<ResponseWrapper<Guid>> CompleteProgramAsync(DBUserProgramStatusHistory statusHistory)
        {
            var response = await _api.CompleteProgram(_membershipService.GetMemberState(PartyId).SsoId,
                PartyId,
                ProgramId,
                UserProgramStatusId);

            if (response.Status == NetworkStatus.Success)
            {
                _db.UpdateProgramStatusHistory(UserProgramStatusId, statusHistory.UserProgramStatusHistoryId);
                return new ResponseWrapper<Guid>(response.Status) { Result = statusHistory.UserProgramStatusHistoryId };
            }

            // Result is the history id in both cases, so callers must check Success rather than
            // Result.
            return new ResponseWrapper<Guid>(response.Status) { Result = statusHistory.UserProgramStatusHistoryId };
        }

        private async Task<ResponseWrapper<bool>> SaveMeasureToServiceAsync(DBUserMeasure measure)
        {
            List<MetaData> dataList = new List<MetaData>();
            // The measure date is sent as metadata in 24-hour "yyyy-MM-dd HH:mm:ss" form,
            // formatted from the stored DateTime without any time zone conversion.
            dataList.Add(new MetaData() { Key = "MeasureDate", Value=measure.MeasureDate.ToString("yyyy-MM-dd HH:mm:ss")});

            var response = await _api.AddUserMeasurementAsync(_membershipService.GetMemberState(PartyId).SsoId,
                PartyId,
                measure.MeasurementType,
                measure.MeasureValue,
                dataList,
                CancellationToken.None,
                SyncRetryCount);

            // A success status alone is not enough; the measure returned by the server must also
            // match the local one.
            if (response.Status == NetworkStatus.Success && ValidateMeasureSaving(measure, response.Result))
            {
                var newMeasure = response.Result;

                // The local record is deleted and saved again with the server's id and values and
                // marked synchronized; the date is converted to UTC before it is stored.
                _db.DeleteMeasure(measure);

                measure.UserMeasureId = newMeasure.UserMeasureId;
                measure.MeasurementType = newMeasure.MeasurementType;
                measure.MeasureValue = newMeasure.MeasureValue;
                measure.MeasureDate = newMeasure.MeasureDate.ToUniversalTime();
                measure.Active = newMeasure.Active;
                measure.Certified = newMeasure.Certified;
                measure.IsSynchronized = true;

                _db.SaveMeasure(measure);
                return new ResponseWrapper<bool>(response.Status) { Result = true };
            }

            // On failure the local measure stays unsynchronized and is sent again on the next
            // pass.
            return new ResponseWrapper<bool>(response.Status) { Result = false };
        }

        private bool ValidateMeasureSaving(DBUserMeasure localMeasure, UserMeasure responseMeasure)
        {
            // Accepts the response only when it is non-null, has the same measurement type and
            // value, passes IsSameLocalDate against the local date, and carries a non-empty id.
            if (responseMeasure != null
                && localMeasure.MeasurementType == responseMeasure.MeasurementType
                && localMeasure.MeasureValue == responseMeasure.MeasureValue
                && localMeasure.MeasureDate.IsSameLocalDate(responseMeasure.MeasureDate)
                && responseMeasure.UserMeasureId != default(Guid))
            {
                return true;
            }
            return false;
        }

        #endregion Private Methods
    }
}
