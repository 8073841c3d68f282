/*
 * Pushes pending local goal changes to the server in the background and applies the results to the
 * shared cached state. StartDelayedSyncronization allows one run at a time and exposes
 * SyncCompletionTask while it runs. Each run reloads from the server if the last load is over 15
 * minutes old. It then sends goal creates, completions and deletes in cache order, and sends
 * unsynced tracks only if all of those succeed. A network failure stops the run at that step,
 * leaving the remaining items marked for the next run.
 */
using CYRINO.GoalService.Dto.Request;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using static CYRINO.Health.Core.Modules.Coach.Services.Entities.Db.DBUserGoal;

namespace CYRINO.Health.Core.Modules.Goals
{
    public partial class UserGoalDataManager : IUserGoalDataManager
    {
        private const int UserGoalsExpirationMinutes = 15;
        private readonly object _syncObj = new object();
        /// <summary>
        /// Read and written only under _syncObj.
        /// </summary>
        private bool _isSyncRunning;

        /// <summary>
        /// Set while a sync runs and null otherwise. The task completes with true whether the run
        /// succeeded or threw, so awaiters cannot learn the outcome from it.
        /// </summary>
        public Task<bool> SyncCompletionTask
        {
            get;
            private set;
        }

        /// <summary>
        /// Example: a last load 20 minutes ago is expired, and one exactly 15 minutes ago is not. A
        /// state with LastUpdated at DateTime.MinValue is always expired, so its first sync loads
        /// first.
        /// </summary>
        private bool UserGoalsExpired => (DateTime.UtcNow - _memberGoalsState.LastUpdated).TotalMinutes > UserGoalsExpirationMinutes;

        /// <summary>
        /// Callers cannot await this method; they can await SyncCompletionTask instead. Exceptions
        /// from the run are reported and logged here and are not rethrown.
        /// </summary>
        public async void StartDelayedSyncronization()
        {
            TaskCompletionSource<bool> syncTaskCSource;
            lock (_syncObj)
            {
                // we will not start another sync, if there is one running already
                // we do not want to run them asynchronously 
                if (_isSyncRunning) return;

                _isSyncRunning = true;
                // The source and the flag are set under the same lock, so a refused call never
                // replaces the running sync's task.
                syncTaskCSource = new TaskCompletionSource<bool>();
                SyncCompletionTask = syncTaskCSource.Task;
            }

            try
            {
                // Task.Run moves the whole sync off the caller's thread. Awaiting it brings any
                // exception into the catch below.
                await Task.Run(Syncronize).ConfigureAwait(false);
                Logger.Debug("UserGoal Syncronization complete.");
            }
            catch (Exception e)
            {
                Analytics.ReportException(e);
                Logger.Error(e.TraceMessage());
                Logger.Warn("UserGoal Syncronization failed.");
            }
            finally
            {
                lock (_syncObj)
                {
                    _isSyncRunning = false;
                    // Completing and clearing under the lock means a run started afterwards gets a
                    // fresh task.
                    syncTaskCSource.SetResult(true);
                    SyncCompletionTask = null;
                }
            }
        }

        private async Task Syncronize()
        {
            // A failed reload ends the run before any local change is sent.
            if (UserGoalsExpired)
            {
                var loadResult = await LoadUserGoalsAsync();
                if (loadResult.Failed)
                    return;
            }
            // Tracks are sent only after every goal change succeeded. SyncGoalTracks picks only
            // goals already created on the server.
            if (await SyncUserGoals() != NetworkStatus.Success)
                return;
            await SyncGoalTracks();
        }

        private async Task<NetworkStatus> SyncUserGoals()
        {
            // The list is copied first because deletes and 404 handling remove items from
            // UserGoalsCache during the loop.
            var userGoalsToSync = UserGoalsCache.Where(g => g.IsSynced == false).ToList();
            foreach (var goalToSync in userGoalsToSync)
            {
                NetworkStatus syncResult = NetworkStatus.Success;
                // A state not listed here leaves syncResult at Success and the loop moves on.
                switch (goalToSync.SyncState)
                {
                    case UserGoalSyncState.CreatedLocally:
                        syncResult = await SaveCreatedUserGoal(goalToSync);
                        break;
                    case UserGoalSyncState.CompletedLocally:
                        syncResult = await StopTrackingUserGoalAsync(goalToSync);
                        break;
                    case UserGoalSyncState.DeletedLocally:
                        syncResult = await DeleteUserGoalAsync(goalToSync.Id);
                        break;
                }
                if (syncResult != NetworkStatus.Success)
                    return syncResult;
            }
            return NetworkStatus.Success;
        }

        /// <summary>
        /// Marks the goal CreatedOnServer only when the server echoes the sent Id. A mismatch is
        /// reported, but the response status is still returned. The goal then stays pending, the
        /// loop continues, and the create is sent again next run.
        /// </summary>
        private async Task<NetworkStatus> SaveCreatedUserGoal(DBUserGoal userGoal)
        {
            var request = userGoal.CreateRequest();
            var userGoalResultResponse = await SaveUserGoalOnServerAsync(request).ConfigureAwait(false);
            if (userGoalResultResponse.Success)
            {
                if (userGoalResultResponse.Result == request.UserGoalId)
                {
                    var localUserGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == request.UserGoalId);
                    if (localUserGoal is null)
                        // this can never happen in theory
                        return NetworkStatus.Success;

                    localUserGoal.CreatedOnServer = true;
                    // A completed goal becomes Synced here only if the request carried an EndDate.
                    // Otherwise it stays CompletedLocally with CreatedOnServer set, and the next
                    // run sends a stop request.
                    if (localUserGoal.SyncState == UserGoalSyncState.CreatedLocally ||
                        localUserGoal.SyncState == UserGoalSyncState.CompletedLocally && request.EndDate.HasValue)
                        localUserGoal.SyncState = UserGoalSyncState.Synced;
                    _dbService.SaveUserGoal(localUserGoal);
                    Logger.Debug($"User Goal:{localUserGoal.Text} Created on Server.");
                }
                else
                {
                    // this is just in case  - inconsistent state between server and mobile
                    var exception = new Exception($"User goal Id returned from Create User Goal request mistmatch! {request.UserGoalId} - sent. {userGoalResultResponse.Result} - returned");
                    Logger.Error($"Save User Goal invalid case");
                    Analytics.ReportException(exception);
                }
            }
            return userGoalResultResponse.Status;
        }

        private async Task<ResponseWrapper<Guid>> SaveUserGoalOnServerAsync(UserGoalRequest request)
        {
            var localState = _membershipService.GetMemberState(PartyId);
            var response = await _apiService.CreateUserGoalAsync(localState.SsoId, localState.PartyId, request).ConfigureAwait(false);
            if (response.Success)
            {
                // A successful response whose body is not a Guid string yields Guid.Empty with the
                // success status, and the caller's Id check decides what happens.
                if (Guid.TryParse(response.Result as string, out var result))
                    return new ResponseWrapper<Guid>(response.Status, result);
                else
                    return new ResponseWrapper<Guid>(response.Status, Guid.Empty);
            }
            return new ResponseWrapper<Guid>(response.Status);
        }

        private async Task<NetworkStatus> StopTrackingUserGoalAsync(DBUserGoal userGoal)
        {
            // A goal completed before its creation reached the server is sent as a create.
            if (!userGoal.CreatedOnServer)
                return await SaveCreatedUserGoal(userGoal);

            var localState = _membershipService.GetMemberState(PartyId);
            var response = await _apiService.StopTrackUserGoalAsync(localState.SsoId, localState.PartyId, userGoal.Id, userGoal.EndDate).ConfigureAwait(false);
            // Looked up again after the await because a load may have replaced the cached list in
            // the meantime.
            var localUserGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoal.Id);
            if (response.Failed)
            {
                // A 404 means the server no longer has the goal. It is removed locally, and the
                // step counts as success so the run continues.
                if (response.Result == HttpStatusCode.NotFound)
                {
                    if (localUserGoal != null)
                    {
                        UserGoalsCache.Remove(localUserGoal);
                        _dbService.DeleteUserGoal(userGoal.Id);
                        UserGoalsDataLoaded?.Invoke(this, new EventArgs());
                    }
                    return NetworkStatus.Success; // ignore the 404
                }
                return response.Status;
            }
            if (localUserGoal is null)
                return NetworkStatus.Success;

            // Only CompletedLocally becomes Synced. A goal switched to DeletedLocally during the
            // call keeps that state for its delete.
            if (localUserGoal.SyncState == UserGoalSyncState.CompletedLocally)
            {
                localUserGoal.SyncState = UserGoalSyncState.Synced;
                _dbService.SaveUserGoal(localUserGoal);
            }
            Logger.Debug($"Goal: {localUserGoal.Text} tracking Stopped on Server.");
            return NetworkStatus.Success;
        }

        private async Task<NetworkStatus> DeleteUserGoalAsync(Guid userGoalId)
        {
            var localState = _membershipService.GetMemberState(PartyId);
            var response = await _apiService.DeleteUserGoalAsync(localState.SsoId, localState.PartyId, userGoalId).ConfigureAwait(false);
            // A 404 is treated as already deleted, so the local goal is still removed.
            if (response.Failed && response.Result != HttpStatusCode.NotFound)
                return response.Status;

            var localUserGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoalId);
            if (localUserGoal is null)
                return NetworkStatus.Success;

            UserGoalsCache.Remove(localUserGoal);
            _dbService.DeleteUserGoal(userGoalId);
            UserGoalsDataLoaded?.Invoke(this, new EventArgs());
            Logger.Debug($"User Goal with ID: {userGoalId} Deleted on Server.");
            return NetworkStatus.Success;
        }

        private async Task<NetworkStatus> SyncGoalTracks()
        {
            // Only tracks of goals on the server that are not pending deletion are sent. Both
            // lists are copied first because 404 handling removes goals during the loop.
            var goalTracksToSync = UserGoalsCache.Where(g => g.CreatedOnServer && g.SyncState != UserGoalSyncState.DeletedLocally).ToList()
                                                    .SelectMany(g => g.UserGoalTrackingHistory.Where(h => h.IsSynced == false)).ToList();
            foreach (var trackToSync in goalTracksToSync)
            {
                // A 404 or an Id mismatch comes back with a success status, so the loop goes on.
                // Any other failure stops it.
                var trackingSyncResult = await TrackUserGoalAsync(trackToSync);
                if (!trackingSyncResult.Success)
                    return trackingSyncResult.Status;
            }
            return NetworkStatus.Success;
        }

        private async Task<ResponseWrapper<bool>> TrackUserGoalAsync(DBUserGoalTracking goalTracking)
        {
            // The goal and track are looked up again, so an item deleted or replaced in the
            // meantime is skipped as success.
            var userGoal = UserGoalsCache.FirstOrDefault(g => g.Id == goalTracking.UserGoalId);
            if (userGoal is null || userGoal.SyncState == UserGoalSyncState.DeletedLocally)
                return new ResponseWrapper<bool>(NetworkStatus.Success, true);

            var localTracking = userGoal.UserGoalTrackingHistory.FirstOrDefault(h => h.Id == goalTracking.Id);
            if (localTracking is null)
                // Probably deleted in the meantime
                return new ResponseWrapper<bool>(NetworkStatus.Success, true);

            var request = new UserGoalTrackingRequest()
            {
                PartyId = PartyId,
                UserGoalId = localTracking.UserGoalId,
                TrackingDate = localTracking.TrackingDate,
                GoalResult = localTracking.Result,
                UserGoalTrackingHistoryId = localTracking.Id
            };
            // send to the server
            var localState = _membershipService.GetMemberState(PartyId);
            var response = await _apiService.TrackUserGoalAsync(localState.SsoId, localState.PartyId, request).ConfigureAwait(false);
            var success = false;
            if (response.Success)
            {
                // Success requires the server to echo the track's own Id, which MergeGoalTracks
                // may have switched to the server's existing Id for that day.
                if (Guid.TryParse(response.Result as string, out var result))
                    success = result == request.UserGoalTrackingHistoryId;
            }
            else if (response.Status == NetworkStatus.NotFound404)
            {
                // A 404 on a track removes its whole goal locally.
                FindAndRemoveNotExistingUserGoal(request);
                return new ResponseWrapper<bool>(NetworkStatus.Success, false);
            }
            if (success)
            {
                {
                    var dbUserGoalModel = UserGoalsCache.FirstOrDefault(ug => ug.Id == request.UserGoalId);
                    if (dbUserGoalModel is null)
                        return new ResponseWrapper<bool>(NetworkStatus.Success, false);

                    var trackingData = dbUserGoalModel.UserGoalTrackingHistory.FirstOrDefault(t => t.Id == request.UserGoalTrackingHistoryId);
                    if (trackingData is null)
                        return new ResponseWrapper<bool>(NetworkStatus.Success, false);
                    
                    // Marked synced only if the result still matches what was sent. A track sent
                    // as "yes" and changed to "no" by TrackUserGoal during the call stays unsynced
                    // and is sent again next run.
                    trackingData.IsSynced = trackingData.Result == request.GoalResult;
                    _dbService.SaveUserGoalTracking(trackingData);
                    Logger.Debug($"Track Goal: {dbUserGoalModel.Text} Day: {trackingData.TrackingDate} Saved on Server.");
                }
            }
            return new ResponseWrapper<bool>(response.Status, success);
        }

        /// <summary>
        /// Does nothing if the goal is already gone. Otherwise it removes the goal from the cache
        /// and the database and raises UserGoalsDataLoaded.
        /// </summary>
        private void FindAndRemoveNotExistingUserGoal(UserGoalTrackingRequest request)
        {
            var userGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == request.UserGoalId);
            if (userGoal != null)
            {
                UserGoalsCache.Remove(userGoal);
                _dbService.DeleteUserGoal(userGoal.Id);
                UserGoalsDataLoaded?.Invoke(this, new EventArgs());
            }
        }
    }
}
