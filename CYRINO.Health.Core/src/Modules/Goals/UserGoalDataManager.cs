/*
 * Keeps one member's goals in a state object that is read from the local database, edited in
 * memory, saved back, and refilled from the server. The constructor loads or creates that state.
 * Local edits (create, delete, stop, dismiss, track) change the cached goal, set its sync state
 * and save it at once, without calling the server. A server load fetches the goal list, then
 * fetches each started goal's detail in parallel. It merges the result with the cached goals so
 * unsent local changes survive, stamps LastUpdated, saves the whole state and raises
 * UserGoalsDataLoaded.
 */
using CYRINO.GoalService.Dto.Request;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static CYRINO.Health.Core.Modules.Coach.Services.Entities.Db.DBUserGoal;
using GMO = CYRINO.GoalService.Dto.Response;

namespace CYRINO.Health.Core.Modules.Goals
{
    public partial class UserGoalDataManager : IUserGoalDataManager
    {
        private readonly IGoalApiService _apiService;
        private readonly IGoalDbService _dbService;
        private readonly IMembershipService _membershipService;

        public int PartyId { get; }
        public event EventHandler<EventArgs> UserGoalsDataLoaded;

        /// <summary>
        /// The single state object shared by both partial files. UserGoalsCache reads its list
        /// through this field, so when a load replaces UserGoals, every later lookup sees the new
        /// list.
        /// </summary>
        private DBMemberGoalsState _memberGoalsState;
        private List<DBUserGoal> UserGoalsCache => _memberGoalsState.UserGoals;

        /// <summary>
        /// Built fresh on each read. Goals marked DeletedLocally are hidden here but stay in the
        /// cache until the sync removes them. The returned list is new, so adding or removing items
        /// in it does not touch the cache.
        /// </summary>
        public List<IUserGoalModel> UserGoalsData => UserGoalsCache.Where(u => u.SyncState != UserGoalSyncState.DeletedLocally).Select(db => new UserGoalModel(db)).ToList<IUserGoalModel>();

        /// <summary>
        /// True only while LastUpdated is DateTime.MinValue. LoadUserGoalsFromServerAsync sets
        /// LastUpdated to the current UTC time after a successful merge.
        /// </summary>
        public bool MustLoadData => _memberGoalsState.LastUpdated == DateTime.MinValue;

        public UserGoalDataManager(int partyId, IMembershipService membershipService, IGoalApiService apiService, IGoalDbService dbService)
        {
            PartyId = partyId;
            _membershipService = membershipService;
            _apiService = apiService;
            _dbService = dbService;
            // Runs inside the constructor, so _memberGoalsState is set before any member reads
            // UserGoalsCache.
            Initialize();
        }

        private void Initialize()
        {
            _memberGoalsState = _dbService.GetMemberGoalsState(PartyId);
            // When the database holds no state for this party, an empty one is created and saved
            // at once, so the next construction finds it instead of creating another.
            if (_memberGoalsState == null)
            {
                _memberGoalsState = new DBMemberGoalsState() { PartyId = PartyId };
                _dbService.SaveFullMemberGoalsState(_memberGoalsState);
            }
        }

        /// <summary>
        /// Returns the visible goal list (UserGoalsData) after a load. On failure only the status
        /// is passed back, with no data.
        /// </summary>
        public async Task<ResponseWrapper<List<IUserGoalModel>>> GetUserGoalsFromServerAsync()
        {
            var response = await LoadUserGoalsAsync().ConfigureAwait(false);
            if (response.Failed)
                return new ResponseWrapper<List<IUserGoalModel>>(response.Status);

            return new ResponseWrapper<List<IUserGoalModel>>(NetworkStatus.Success, UserGoalsData);
        }

        private async Task<ResponseWrapper<List<DBUserGoal>>> LoadUserGoalsAsync()
        {
            // Every load goes through TaskHelper.RunUnique with this name and PartyId. Both this
            // public path and the background sync call it.
            return await TaskHelper.RunUnique("UserGoalData", LoadUserGoalsFromServerAsync, PartyId).ConfigureAwait(false);
        }

        private async Task<ResponseWrapper<List<DBUserGoal>>> LoadUserGoalsFromServerAsync()
        {
            var response = await GetUserGoalDataFromServerAsync().ConfigureAwait(false);
            if (response.Failed)
                return new ResponseWrapper<List<DBUserGoal>>(response.Status);

            // The merge result replaces the cached list. MergeGoals carries over goals and tracks
            // that have not been sent, so they are not lost when server data arrives.
            _memberGoalsState.UserGoals = MergeGoals(response.Result, UserGoalsCache);
            // LastUpdated is also what UserGoalsExpired measures against, so a successful load
            // resets the 15-minute window used by the sync.
            _memberGoalsState.LastUpdated = DateTime.UtcNow;
            _dbService.SaveFullMemberGoalsState(_memberGoalsState);

            // The state is saved before the event fires, and the returned list is the merged
            // cache, including DeletedLocally goals.
            UserGoalsDataLoaded?.Invoke(this, EventArgs.Empty);
            return new ResponseWrapper<List<DBUserGoal>>(NetworkStatus.Success, UserGoalsCache);
        }

        private async Task<ResponseWrapper<List<GMO.UserGoalResponse>>> GetUserGoalDataFromServerAsync()
        {
            StopWatch.Start("GetUserGoalDataFromServerAsync");
            var memberLocalState = _membershipService.GetMemberState(PartyId);
            // The member's SsoId and PartyId come from the membership state and are sent with each
            // goal request.
            var userGoalsResponse = await _apiService.GetUserGoalListAsync(memberLocalState.SsoId, memberLocalState.PartyId).ConfigureAwait(false);
            if (userGoalsResponse.Failed)
                return new ResponseWrapper<List<GMO.UserGoalResponse>>(userGoalsResponse.Status);

            var userGoals = new List<GMO.UserGoalResponse>();
            var userGoalDetailTasks = new List<Task<ResponseWrapper<GMO.UserGoalResponse>>>();
            foreach (var userGoal in userGoalsResponse.Result)
            {
                // Goals without a StartDate are never fetched. MergeGoals then treats them as
                // absent from the server, so a local copy already created on the server is
                // dropped.
                if (userGoal.StartDate == null)
                    continue;

                userGoalDetailTasks.Add(_apiService.GetUserGoalAsync(memberLocalState.SsoId, memberLocalState.PartyId, userGoal.UserGoalId));
            }
            // Detail requests run in parallel. After all of them finish, the first failed one in
            // list order fails the whole load, and any successful details are discarded.
            await Task.WhenAll(userGoalDetailTasks).ConfigureAwait(false);
            foreach (var userGoalDetailTask in userGoalDetailTasks)
            {
                var userGoalResponse = userGoalDetailTask.Result;
                if (userGoalResponse.Failed)
                    return new ResponseWrapper<List<GMO.UserGoalResponse>>(userGoalResponse.Status);

                // A successful detail with a null body is skipped rather than failing the load.
                if (userGoalResponse.Result != null)
                    userGoals.Add(userGoalResponse.Result);
            }
            StopWatch.Stop("GetUserGoalDataFromServerAsync");
            return new ResponseWrapper<List<GMO.UserGoalResponse>>(NetworkStatus.Success, userGoals);
        }

        /// <summary>
        /// Local goals never created on the server and missing from the server list come first,
        /// then one entry per server goal in server order. Example: local A (created only locally)
        /// and B, server returns B and C; the result is A, merged B, then C. A local goal marked
        /// CreatedOnServer but missing from the server list is left out.
        /// </summary>
        public static List<DBUserGoal> MergeGoals(List<GMO.UserGoalResponse> serverGoals, List<DBUserGoal> localGoals)
        {
            var serverUserGoals = serverGoals.Select(ug => new DBUserGoal(ug)).ToList();
            var result = new List<DBUserGoal>();

            // First add all locally created goals, that are not yet synced with any properties, that path the service could have chenged.
            var goalsNotOnServer = localGoals
                                    .Where(g => !g.CreatedOnServer && !serverUserGoals.Any(netUg => netUg.Id == g.Id));
            result.AddRange(goalsNotOnServer);

            // add all server goals - making sure their tracks are merged with the local ones
            foreach (var dbServerUserGoal in serverUserGoals)
            {
                // When a server goal matches a local one, the local object is kept and updated, so
                // local-only fields such as SyncState and DismissedDateTime are preserved.
                var localUserGoal = localGoals.FirstOrDefault(ug => ug.Id == dbServerUserGoal.Id);
                if (localUserGoal is null)
                {
                    // no local state just add it
                    dbServerUserGoal.UserGoalTrackingHistory = dbServerUserGoal.UserGoalTrackingHistory
                                                                               .Where(t => t.TrackingDate.HasValue)
                                                                               .GroupBy(t => t.TrackingDate.Value.Date)
                                                                               .Select(gr => gr.First()).ToList();
                    // Before this goal is added, its tracks are reduced to those that have a
                    // TrackingDate, keeping the first one per calendar day. For example, two
                    // server tracks on the same date leave only the one listed first.
                    result.Add(dbServerUserGoal);
                    continue;
                }
                // A match by Id shows the server has the goal. The flag keeps it out of
                // goalsNotOnServer on later merges and lets SyncGoalTracks send its tracks.
                localUserGoal.CreatedOnServer = true;

                // Merge the server goal tracks and local goal tracks
                localUserGoal.UserGoalTrackingHistory = MergeGoalTracks(dbServerUserGoal.UserGoalTrackingHistory, localUserGoal.UserGoalTrackingHistory);

                // merge the non-server props
                // either locally synced
                // or locally changed EndDate && the server did not yet get the EndDate 
                if (!localUserGoal.IsSynced )
                {
                    // Precedence makes this CreatedLocally || (CompletedLocally && server has
                    // EndDate). A pending create becomes Synced. A pending completion becomes
                    // Synced only once the server reports an EndDate, and then takes the server's
                    // value. Any other unsynced state, such as DeletedLocally, is left as is so
                    // its request still runs.
                    if (localUserGoal.SyncState == UserGoalSyncState.CreatedLocally ||
                        localUserGoal.SyncState == UserGoalSyncState.CompletedLocally && dbServerUserGoal.EndDate.HasValue)
                    {
                        localUserGoal.EndDate = dbServerUserGoal.EndDate;
                        localUserGoal.SyncState = UserGoalSyncState.Synced;
                    }
                }
                else
                    localUserGoal.EndDate = dbServerUserGoal.EndDate;

                result.Add(localUserGoal);
            }
            return result;
        }

        /// <summary>
        /// One track per calendar day, preferring the unsent local track. Example: the server has a
        /// synced Monday "yes" with Id S, and the local copy has an unsent Monday "no" with Id L.
        /// The local track is kept but takes Id S, so it is sent as an update of that record. Had
        /// the local track also said "yes", the server track would replace it.
        /// </summary>
        public static List<DBUserGoalTracking> MergeGoalTracks(IEnumerable<DBUserGoalTracking> serverTracks, IEnumerable<DBUserGoalTracking> localTracks)
        {
            // Local tracks already marked synced are left out here. A day's synced state comes
            // only from the server list, so a synced local track the server no longer returns
            // disappears.
            var unSyncedTracks = localTracks.Where(t => !t.IsSynced);
            var result = new List<DBUserGoalTracking>();
            var trackGroupsByDate = unSyncedTracks.Union(serverTracks)
                                                  .GroupBy(t => t.TrackingDate?.Date);
            foreach (var trackGroup in trackGroupsByDate)
            {
                // Tracks with no TrackingDate share the null key and are dropped.
                if (trackGroup.Key.HasValue)
                {
                    var serverTrack = trackGroup.FirstOrDefault(t => t.IsSynced);
                    var trackStateToSave = trackGroup.FirstOrDefault(t => !t.IsSynced) ?? serverTrack;
                    if (trackStateToSave is null)
                        continue;

                    // Needed in case the app was killed immediately after sending the track
                    // and the response came after the app was re-run
                    if (!trackStateToSave.IsSynced)
                    {
                        // Try to find the corresponding synced track
                        var existingSyncedTrackForToday = trackGroup.FirstOrDefault(t => t.Id == trackStateToSave.Id && t.IsSynced) ?? serverTrack;
                        if (existingSyncedTrackForToday != null)
                        {
                            if (existingSyncedTrackForToday.Result != trackStateToSave.Result)
                                trackStateToSave.Id = existingSyncedTrackForToday.Id;
                            else
                                trackStateToSave = existingSyncedTrackForToday;
                        }
                    }
                    result.Add(trackStateToSave);
                }
            }
            return result;
        }

        /// <summary>
        /// The creation overloads build the same behaviour-goal request, started at the current
        /// local time. They differ only in text and parent: none for a custom goal, the model's
        /// ParentGoalId, or the catalog goal's Id.
        /// </summary>
        public Guid CreateCustomUserGoal(DBGoalSet goalSet, string goalText)
        {
            var request = new UserGoalRequest(this.PartyId)
            {
                Category = goalSet.Category,
                GoalText = goalText,
                TargetSystem = GoalService.Dto.Enums.TargetSystem.BehaviorGoalTracking,
                GoalType = GoalService.Dto.Enums.GoalType.Behavior,
                StartDate = DateTimeOffset.Now,
                ParentGoalId = null
            };
            return CreateUserGoal(request);
        }

        public Guid CreateUserGoal(IUserGoalModel userGoal)
        {
            var request = new UserGoalRequest(this.PartyId)
            {
                Category = userGoal.Category,
                GoalText = userGoal.Text,
                TargetSystem = GoalService.Dto.Enums.TargetSystem.BehaviorGoalTracking,
                GoalType = GoalService.Dto.Enums.GoalType.Behavior,
                StartDate = DateTimeOffset.Now,
                ParentGoalId = userGoal.ParentGoalId
            };
            return CreateUserGoal(request);
        }

        public Guid CreateUserGoal(DBGoalSet goalSet, DBGoal goal)
        {
            var request = new UserGoalRequest(this.PartyId)
            {
                Category = goalSet.Category,
                GoalText = goal.Text,
                TargetSystem = GoalService.Dto.Enums.TargetSystem.BehaviorGoalTracking,
                GoalType = GoalService.Dto.Enums.GoalType.Behavior,
                StartDate = DateTimeOffset.Now,
                ParentGoalId = goal.Id
            };
            return CreateUserGoal(request);
        }

        /// <summary>
        /// Creates the goal only locally, as CreatedLocally with no EndDate. The server receives it
        /// when SyncUserGoals runs.
        /// </summary>
        public Guid CreateUserGoal(UserGoalRequest request)
        {
            var userGoal = new DBUserGoal()
            {
                Id = request.UserGoalId,
                PartyId = this.PartyId,
                StartDate = request.StartDate,
                EndDate = null,
                Category = request.Category,
                SyncState = UserGoalSyncState.CreatedLocally,
                Text = request.GoalText,
                ParentGoalId = request.ParentGoalId
            };
            // Added to the in-memory list and saved as a single goal; the full state is not
            // re-saved here.
            UserGoalsCache.Add(userGoal);
            _dbService.SaveUserGoal(userGoal);
            return userGoal.Id;
        }

        public bool DeleteUserGoal(Guid userGoalId)
        {
            var userGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoalId);
            if (userGoal is null)
            {
                return false;
            }

            // A soft delete. The goal stays in the cache, hidden from UserGoalsData and skipped by
            // track sync, until DeleteUserGoalAsync removes it after the server call.
            userGoal.SyncState = UserGoalSyncState.DeletedLocally;
            _dbService.SaveUserGoal(userGoal);
            return true;
        }

        public bool StopTrackingUserGoal(Guid userGoalId)
        {
            return StopTrackingUserGoal(userGoalId, DateTimeOffset.Now);
        }

        public bool StopTrackingUserGoal(Guid userGoalId, DateTimeOffset endDate)
        {
            var userGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoalId);
            if (userGoal is null)
            {
                return false;
            }
            
            // An end before the start is refused with false and the goal is left unchanged. An end
            // equal to the start is accepted.
            if (endDate < userGoal.StartDate)
            {
                return false;
            }

            // This overwrites CreatedLocally too. The sync then sends a create instead of a stop
            // for a goal not yet on the server.
            userGoal.SyncState = UserGoalSyncState.CompletedLocally;
            userGoal.EndDate = endDate;
            _dbService.SaveUserGoal(userGoal);
            return true;
        }

        public bool DismissUserGoalForToday(Guid userGoalId)
        {
            var userGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoalId);
            if (userGoal is null)
            {
                return false;
            }

            // Stored only locally as a UTC time. SyncState is not changed, so the sync never sends
            // a dismissal.
            userGoal.DismissedDateTime = DateTime.UtcNow;
            _dbService.SaveUserGoal(userGoal);
            return true;
        }

        /// <summary>
        /// At most one track per calendar day. Tracking "yes" twice on one day returns the existing
        /// track without saving. Switching to "no" rewrites that track and marks it unsynced, so it
        /// is sent again with the same Id. Returns null for an unknown goal.
        /// </summary>
        public IUserGoalTrackingModel TrackUserGoal(Guid userGoalId, bool trackState, DateTimeOffset dateTime)
        {
            var userGoal = UserGoalsCache.FirstOrDefault(ug => ug.Id == userGoalId);
            if (userGoal is null)
            {
                return null;
            }

            var userGoalResult = trackState ? "yes" : "no";
            // Compares the offset's own clock date, the same value stored as TrackingDate below,
            // so the offset itself is ignored.
            var userGoalTrackingForDay = userGoal.UserGoalTrackingHistory.FirstOrDefault(t => t.TrackingDate.HasValue && t.TrackingDate.Value.Date == dateTime.Date);
            DBUserGoalTracking trackingToSave;
            if (userGoalTrackingForDay != null)
            {
                if (userGoalTrackingForDay.Result != userGoalResult)
                {
                    // si this can change now becasue we show a modal for yes/no
                    userGoalTrackingForDay.Result = userGoalResult;
                    userGoalTrackingForDay.IsSynced = false;
                    trackingToSave = userGoalTrackingForDay;
                }
                else
                    return new UserGoalTrackingModel(userGoalTrackingForDay);
            }
            else
            {
                // The request is used only for its UserGoalTrackingHistoryId, which becomes the
                // new track's Id.
                var request = new UserGoalTrackingRequest();
                trackingToSave = new DBUserGoalTracking()
                {
                    Id = request.UserGoalTrackingHistoryId,
                    PartyId = this.PartyId,
                    Result = userGoalResult,
                    TrackingDate = dateTime.Date,
                    IsSynced = false,
                    UserGoalId = userGoalId
                };
                userGoal.UserGoalTrackingHistory.Add(trackingToSave);
            }
            // Only the track is saved. It is already in the goal's history list held by the cache.
            _dbService.SaveUserGoalTracking(trackingToSave);
            return new UserGoalTrackingModel(trackingToSave);
        }
    }
}
