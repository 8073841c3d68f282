/*
 * Caches fitness-program data at two levels. The first is a map of home-tile configuration keyed
 * by program id and not tied to a member. It is loaded from the database service at construction,
 * refreshed from the API and written back. The second is a UserProgramsManager per party, holding
 * program info and user-status dictionaries rebuilt from one API call. ProgramsManager keeps only
 * one UserProgramsManager and swaps it when a different party id is asked for or becomes current.
 * Status data managers created here receive the user manager as a listener and call back to patch
 * cached statuses and raise OnCacheChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Mobile.Util;
using MvvmCross.Plugins.Messenger;
using ALBEVAN.MobileConfiguration.DTO;
using Program = CYRINO.ProgramService.Dto.Program;

namespace CYRINO.Health.Core.Modules.Programs
{
	public class ProgramsManager : IProgramsManager
	{
	    private readonly IProgramApiService _apiService;
	    private readonly IProgramDbService _dbService;
	    private readonly IMembershipService _membershipService;
	    private readonly IWorkoutService _workoutService;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// Tile info keyed by program id. A refresh overwrites matching ids but keeps any entry the
        /// new response leaves out, so it only grows over the life of this object.
        /// </summary>
        private Dictionary<Guid, DBProgramHomeTileInfo> ProgramHomeTilesInfoCache { get; } = new Dictionary<Guid, DBProgramHomeTileInfo>();
        public static readonly Guid MealsMadeEasyProgramId = new Guid("ecc40a86-fe8e-488a-baec-a766010849d0");

        /// <summary>
        /// Only one per-member manager is held; asking for another party replaces it and drops its
        /// instance caches.
        /// </summary>
        private UserProgramsManager _userProgramsManagerInstance = null;
        /// <summary>
        /// Starts at MinValue, so IsHomeInfoExpired is true until the first successful API refresh,
        /// even when the database load already filled the cache.
        /// </summary>
        private DateTime _programHomeTilesInfoCacheDateTime = DateTime.MinValue;
        private const int ProgramHomeTileInfoExperationHours = 24;


        public ProgramsManager(IMembershipService membershipService, IProgramApiService apiService, IProgramDbService dbService, IWorkoutService workoutService, IMvxMessenger messenger)
        {
            _apiService = apiService;
            _dbService = dbService;
            _membershipService = membershipService;
	        _workoutService = workoutService;
            _messenger = messenger;

            // Synchronous database read, so IsHomePrepared can be true before any network call.
            LoadDataFromDb();
        }

        private void LoadDataFromDb()
        {
            // A null result leaves the cache empty; rows sharing a program id keep the last one
            // read.
            var infoList = _dbService.GetProgramHomeTileInfo();
            if (infoList != null)
            {
                foreach (var programInfo in infoList)
                {
                    ProgramHomeTilesInfoCache[programInfo.ProgramId] = programInfo;
                }
            }
            
        }

        public bool IsHomePrepared => ProgramHomeTilesInfoCache.Any();
        /// <summary>
        /// Strictly greater than 24 hours: a refresh exactly 24 hours old is not yet expired.
        /// </summary>
        public bool IsHomeInfoExpired => (DateTime.UtcNow - _programHomeTilesInfoCacheDateTime).TotalHours > ProgramHomeTileInfoExperationHours;

        /// <summary>
        /// Returns Undefined when nobody is signed in; otherwise prepares the current member's
        /// manager through TaskHelper.RunUnique under a fixed key.
        /// </summary>
        public async Task<NetworkStatus> PrepareProgramsCacheAsync()
        {
            if (_membershipService.CurrentMember == null)
            {
                return NetworkStatus.Undefined;
            }

            return await TaskHelper.RunUnique("PrepareProgramsCache", async () =>
            {
                var manager = CurrentUserProgramsManager;
                if (!manager.IsPrepared)
                {
                    return await manager.PrepareProgramsCacheAsync().ConfigureAwait(false);
                }
                else
                {
                    // An already prepared manager reports Success here without being reloaded,
                    // even if its IsExpired is true; the expiry check runs only inside the
                    // manager's own PrepareProgramsCacheAsync.
                    return NetworkStatus.Success;
                }
            }, null).ConfigureAwait(false);
        }
        
        /// <summary>
        /// Reading this property can create and store a new UserProgramsManager when the signed-in
        /// party changed. It returns null only when there is no current member.
        /// </summary>
        public IUserProgramsManager CurrentUserProgramsManager
        {
            get
            {
                if (_membershipService.CurrentMember == null)
                {
                    return null;
                }

                IUserProgramsManager manager = _userProgramsManagerInstance;
                if (manager == null || manager.PartyId != _membershipService.CurrentMember.PartyId)
                {
                    manager = GetUserProgramsManager(_membershipService.CurrentMember.PartyId);
                }

                return manager;                
            }            
        }

        /// <summary>
        /// Reuses the held manager only when its PartyId matches. Otherwise a fresh one with empty
        /// caches replaces it, for example switching from party 5 to party 7 discards party 5's
        /// status caches.
        /// </summary>
        public IUserProgramsManager GetUserProgramsManager(int partyId)
        {
            if (_userProgramsManagerInstance == null )
            {
                _userProgramsManagerInstance = new UserProgramsManager(partyId, _apiService, _dbService, _membershipService, _workoutService,_messenger);
            }
            else if (_userProgramsManagerInstance.PartyId != partyId)
            {
                _userProgramsManagerInstance = new UserProgramsManager(partyId, _apiService, _dbService, _membershipService, _workoutService,_messenger);
            }
            return _userProgramsManagerInstance;


        }

        /// <summary>
        /// On API failure it returns that status and leaves both the cache and the timestamp
        /// untouched. On success it upserts each program and saves the whole cache, not just the
        /// new rows.
        /// </summary>
        public async Task<NetworkStatus> PrepareProgramsHomeTilesCacheAsync()
        {
            var programNetworkData = await _apiService.GetMobileProgramsConfigurationAsync(CancellationToken.None);
            if (!programNetworkData.Success)
            {
                return programNetworkData.Status;
            }

            foreach (var program in programNetworkData.Result)
            {
                ProgramHomeTilesInfoCache[program.ProgramId] = new DBProgramHomeTileInfo(program);
            }

            // An empty response skips the save, yet the timestamp is still stamped below and
            // Success is returned.
            if (ProgramHomeTilesInfoCache.Any())
            {
                _dbService.SaveProgramHomeTileInfo(ProgramHomeTilesInfoCache.Values.ToList());
            }

            _programHomeTilesInfoCacheDateTime = DateTime.UtcNow;

            return NetworkStatus.Success;
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the cache.
        /// </summary>
        public List<IProgramHomeTileInfo> GetProgramHomeTileInfoList()
        {
            return ProgramHomeTilesInfoCache.Values.Cast<IProgramHomeTileInfo>().ToList();            
        }

        public IProgramHomeTileInfo GetProgramHomeTileInfo(Guid programId)
        {
            if (ProgramHomeTilesInfoCache.ContainsKey(programId))
            {
                return ProgramHomeTilesInfoCache[programId];
            }

            return null;
        }


        /// <summary>
        /// Per-party cache of programs and the member's statuses in them. PrepareProgramsCacheAsync
        /// must succeed before the list getters are called, or they throw.
        /// </summary>
        public class UserProgramsManager : IUserProgramsManager, IOnUserProgramStatusChangedListener
        {
            /// <summary>
            /// Threshold for IsExpired; a list loaded 2.5 hours ago counts as expired.
            /// </summary>
            private const int ListExpirationHours = 2;

            private readonly IProgramApiService _apiService;
            private readonly IProgramDbService _dbService;
            private readonly IMembershipService _membershipService;
            private readonly IWorkoutService _workoutService;
            private readonly IMvxMessenger _messenger;

            /// <summary>
            /// Null when the membership service has no state for this party.
            /// </summary>
            private string SsoId => _membershipService.GetMemberState(PartyId)?.SsoId;


            public int PartyId { get; }
            /// <summary>
            /// MinValue makes a new instance expired until its first successful reload.
            /// </summary>
            public bool IsExpired => (DateTime.UtcNow - _lastUpdatedTime).TotalHours > ListExpirationHours;
            /// <summary>
            /// True after any successful fetch, even one that returned no statuses, or whenever
            /// statuses are cached.
            /// </summary>
            public bool IsPrepared => _loadUserProgramStatusInfoSucceed || UserProgramStatusInfoCache.Any();

            private Dictionary<Guid, ProgramInfoModel> ProgramInfoCache { get; } = new Dictionary<Guid, ProgramInfoModel>();
            private Dictionary<Guid, UserProgramStatusInfoModel> UserProgramStatusInfoCache { get; } = new Dictionary<Guid, UserProgramStatusInfoModel>();
            /// <summary>
            /// Keyed by userProgramStatusId and never cleared, so a rebuild reuses existing status
            /// data managers.
            /// </summary>
            private Dictionary<Guid, ProgramStatusDataManager> ProgramDataManagersCache { get; } = new Dictionary<Guid, ProgramStatusDataManager>();
            /// <summary>
            /// Static, so program detail managers are shared by every instance and survive a switch
            /// to another party.
            /// </summary>
            private static Dictionary<Guid, ProgramDetailsManager> ProgramDetailsManagersCache { get; } = new Dictionary<Guid, ProgramDetailsManager>();

            public event EventHandler OnCacheChanged;

            private DateTime _lastUpdatedTime = DateTime.MinValue;
            private bool _loadUserProgramStatusInfoSucceed = false;

            public UserProgramsManager(int partyId, IProgramApiService apiService, IProgramDbService dbService, IMembershipService membershipService, IWorkoutService workoutService, IMvxMessenger messenger)
            {
                PartyId = partyId;
                _apiService = apiService;
                _dbService = dbService;
                _membershipService = membershipService;
                _workoutService = workoutService;
                _messenger = messenger;
            }


            /// <summary>
            /// Lazily creates and caches a status data manager. programId is required only when
            /// none is cached yet; otherwise an ArgumentNullException is thrown.
            /// </summary>
            public IProgramStatusDataManager GetProgramStatusDataManager(Guid userProgramStatusId, Guid? programId = null)
            {
                ProgramStatusDataManager manager;
                if (!ProgramDataManagersCache.TryGetValue(userProgramStatusId, out manager))
                {
                    if (programId == null)
                    {
                        throw new ArgumentNullException($"No program was found with userProgramStatusId = {userProgramStatusId}");
                    }

                    // Passes this as the listener so the manager can report status and activity
                    // changes back into UserProgramStatusInfoCache.
                    manager = new ProgramStatusDataManager(programId.Value, userProgramStatusId, PartyId, GetProgramDetailsManager(programId.Value), _apiService, _dbService, _membershipService, _workoutService,_messenger, this);
                    ProgramDataManagersCache[userProgramStatusId] = manager;
                }

                return manager;
            }

            private ProgramDetailsManager GetProgramDetailsManager(Guid programId)
            {
                ProgramDetailsManager manager;

                if (!ProgramDetailsManagersCache.TryGetValue(programId, out manager))
                {
                    manager = new ProgramDetailsManager(programId, _apiService, _dbService);
                    ProgramDetailsManagersCache[programId] = manager;
                }

                return manager;
            }

            /// <summary>
            /// Builds a new model on each call. Returns null while the details manager has no
            /// Program loaded.
            /// </summary>
            public IProgramDetailsModel GetProgramDetails(Guid programId)
            {
                var manager = GetProgramDetailsManager(programId);
                if( manager.Program != null)
                    return new ProgramDetailsModel(manager.Program);

                return null;
            }                

            /// <summary>
            /// Reloads only when expired or never prepared, and returns just the network status of
            /// that reload.
            /// </summary>
            public async Task<NetworkStatus> PrepareProgramsCacheAsync()
            {
                var networkStatus = NetworkStatus.Success;
                if( IsExpired || !IsPrepared )
                {
                    networkStatus = (await ReloadProgramsInfoAsync().ConfigureAwait(false)).Status;
                }

                return networkStatus;
            }


            /// <summary>
            /// Throws rather than returning an empty list when not prepared, to tell that apart
            /// from a member with no programs.
            /// </summary>
            public List<IProgramInfoModel> GetProgramInfoList()
            {
                if (!IsPrepared)
                {
                    throw new InvalidOperationException($"First need to call {nameof(PrepareProgramsCacheAsync)}");
                }

                return ProgramInfoCache.Values.Cast<IProgramInfoModel>().ToList();
            }

            public IProgramInfoModel GetProgramInfoModel(Guid programId)
            {
                if(ProgramInfoCache.ContainsKey(programId))
                {
                    return ProgramInfoCache[programId];
                }

                return null;
            }
            
            /// <summary>
            /// Sets each cached status model's Program from ProgramInfoCache, changing the cached
            /// instances themselves before returning a new list of them.
            /// </summary>
            public List<IUserProgramStatusInfoModel> GetUserProgramsStatusInfoList()
            {
                if (!IsPrepared)
                {
                    throw new InvalidOperationException($"First need to call {nameof(PrepareProgramsCacheAsync)}");
                }

                var programsStatusList = UserProgramStatusInfoCache.Values.ToList();
                foreach (var statusModel in programsStatusList)
                {
                    statusModel.Program = GetProgramInfoModel(statusModel.ProgramId);
                }

                return programsStatusList.Cast<IUserProgramStatusInfoModel>().ToList();
            }

            /// <summary>
            /// Also refreshes the model's Program link; returns null for an unknown status id.
            /// </summary>
            public IUserProgramStatusInfoModel GetUserProgramsStatusInfo(Guid userProgramStatusId)
            {
                if (UserProgramStatusInfoCache.ContainsKey(userProgramStatusId))
                {
                    var model = UserProgramStatusInfoCache[userProgramStatusId];
                    model.Program = GetProgramInfoModel(model.ProgramId);
                    return model;
                }

                return null;
            }

            /// <summary>
            /// Runs through TaskHelper.RunUnique keyed by PartyId. A failure leaves
            /// _lastUpdatedTime alone, so IsExpired stays true and the next prepare call retries.
            /// </summary>
            public async Task<ResponseWrapper<List<IUserProgramStatusInfoModel>>> ReloadProgramsInfoAsync()
            {
                return await TaskHelper.RunUnique("LoadProgramsList", async () =>
                {
                    var result = await GetProgramsInfoAsync().ConfigureAwait(false);
                    if (result.Success)
                    {
                        _lastUpdatedTime = DateTime.UtcNow;
                        // Runs after the fetch succeeded. By then
                        // _loadUserProgramStatusInfoSucceed is set, so
                        // GetUserProgramsStatusInfoList inside will not throw.
                        SyncCompletedPrograms();
                        return new ResponseWrapper<List<IUserProgramStatusInfoModel>>(result.Status) { Result = result.Result };
                    }
                    else
                    {
                        return new ResponseWrapper<List<IUserProgramStatusInfoModel>>(result.Status);
                    }
                }, PartyId).ConfigureAwait(false);
            }

           
            /// <summary>
            /// Each completed status already has a data manager from CreateInfoCache. The cast to
            /// the concrete type is needed because SyncronizeCompletedProgram is not reached
            /// through the interface.
            /// </summary>
            private void SyncCompletedPrograms()
            {
                // iterate data for programs that user completed first
                var completedProgramsInfo = GetUserProgramsStatusInfoList().Where(si => si.CurrentStatus == ProgramStatus.Completed).ToList();
                foreach (var programInfo in completedProgramsInfo)
                {
                    ((ProgramStatusDataManager)GetProgramStatusDataManager(programInfo.UserProgramStatusId, programInfo.ProgramId)).SyncronizeCompletedProgram();
                }
            }

            private async Task<ResponseWrapper<List<IUserProgramStatusInfoModel>>> GetProgramsInfoAsync()
            {
                var response = await _apiService.GetAllProgramsWithUserStatusAsync(SsoId, PartyId).ConfigureAwait(false);
                // An Unauthorized reply triggers one reauthorization and one retry with the SsoId
                // returned by it. If authorization fails, the Unauthorized response falls through
                // as a failure.
                if (response.Status == NetworkStatus.Unauthorized)
                {
                    var authResult = await _membershipService.AuthorizeAsync(PartyId);
                    if (authResult.AuthStatus == AuthorizationStatus.Success)
                    {
                        response = await _apiService.GetAllProgramsWithUserStatusAsync(authResult.SsoId, PartyId);
                    }
                }
                
                if (response.Success)
                {
                    // Set before the cache is built, so the GetUserProgramsStatusInfoList call
                    // below passes its IsPrepared check even when the response has no statuses.
                    _loadUserProgramStatusInfoSucceed = true;
                    var netInfoData = response.Result;

                    CreateInfoCache(netInfoData);
                    return new ResponseWrapper<List<IUserProgramStatusInfoModel>>(response.Status) { Result = GetUserProgramsStatusInfoList() };
                }
                else
                {
                    return new ResponseWrapper<List<IUserProgramStatusInfoModel>>(response.Status);
                }
            }

            /// <summary>
            /// Clears both dictionaries first, so programs and statuses no longer returned by the
            /// server disappear from the cache. Status data managers are kept and reused.
            /// </summary>
            private void CreateInfoCache(List<Program> netInfoData)
            {
                ProgramInfoCache.Clear();
                UserProgramStatusInfoCache.Clear();

                foreach (var program in netInfoData)
                {
                    var programModel = new ProgramInfoModel(program);
                    ProgramInfoCache[programModel.ProgramId] = programModel;

                    foreach (var userStatus in program.UserProgramStatus)
                    {
                        var statusDataManager = (ProgramStatusDataManager)GetProgramStatusDataManager(userStatus.UserProgramStatusId, userStatus.ProgramId);
                        // May be null when nothing is stored locally for this status, so the next
                        // two reads use null-conditional access.
                        var localUserStatus = statusDataManager.GetUserProgramStatus();                        
                        
                        var localStatusHistory = localUserStatus?.UserProgramStatusHistory;

                        var programStatusInfo = new UserProgramStatusInfoModel(userStatus, programModel);
                        // Combines the server status with locally recorded history, so changes
                        // made on the device are kept in the rebuilt model.
                        programStatusInfo.MergeStatusHistory(localStatusHistory);

                        // Takes the later of the server's ModifiedDate and the local
                        // LastActivityDate. For example, a server time of 10:00 and a local time
                        // of 12:00 gives 12:00.
                        var maxTime = DateTimeHelper.GetMaxDateTimeUtc(new DateTime?[] { userStatus.ModifiedDate, localUserStatus?.LastActivityDate });
                        programStatusInfo.LastActivityDate = maxTime;

                        UserProgramStatusInfoCache[userStatus.UserProgramStatusId] = programStatusInfo;
                    }
                }

                // Raised once after the whole rebuild rather than per entry.
                OnCacheChanged?.Invoke(this, null);
            }



            /// <summary>
            /// Listener callback from a status data manager. An unknown id updates nothing, but
            /// OnCacheChanged is still raised.
            /// </summary>
            public void OnStatusChanged(Guid userProgramStatusId, DBUserProgramStatusHistory status)
            {
                var cacheInfo = UserProgramStatusInfoCache.ContainsKey(userProgramStatusId) ? UserProgramStatusInfoCache[userProgramStatusId] : null;
                if (cacheInfo != null)
                {
                    cacheInfo.OnNewStatus(status);
                }

                OnCacheChanged?.Invoke(this, null);
            }

            /// <summary>
            /// Overwrites the cached LastActivityDate directly without comparing it with the
            /// current value. It raises OnCacheChanged even when the id is not cached.
            /// </summary>
            public void OnLastActivityDateChanged(Guid userProgramStatusId, DateTime lastActivityDateTime)
            {
                var cacheInfo = UserProgramStatusInfoCache.ContainsKey(userProgramStatusId) ? UserProgramStatusInfoCache[userProgramStatusId] : null;
                if (cacheInfo != null)
                {
                    cacheInfo.LastActivityDate = lastActivityDateTime;
                }
                
                OnCacheChanged?.Invoke(this, null);
            }
        }
    }
}
