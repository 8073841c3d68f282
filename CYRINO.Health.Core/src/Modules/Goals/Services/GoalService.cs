using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.GoalService.Dto.Response;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Goals.Services {
    /// <summary>
    ///     Goal service.
    /// </summary>
    public class GoalService : IGoalService {
        /// <summary>
        ///     DB GS Api service
        /// </summary>
        private readonly IGoalDbService _dbService;

        /// <summary>
        ///     API GS Api service
        /// </summary>
        private readonly IGoalApiService _apiService;

        /// <summary>
        ///     Membership service.
        /// </summary>
        private readonly IMembershipService _membershipService;

        /// <summary>
        ///     Goal set list
        /// </summary>
        public List<DBGoalSet> GoalSets { get; private set; }

        /// <summary>
        ///     User goal data manager for CurrentUser
        /// </summary>
        private UserGoalDataManager _currentUserGoalDataManager;

        /// <summary>
        ///     Settings service.
        /// </summary>
        private readonly ISettingsService _settingsService;

        /// <summary>
        ///     Is GS data from DB loaded
        /// </summary>
        public bool IsDataLoaded {
            get {
                // Data counts as loaded only when there is at least one goal set and every set has
                // user goals attached; an empty list always reports false, so callers fall back to
                // a server load.
                if (GoalSets.Any()) {
                    return GoalSets.All(x => x.UserGoals.Count > 0);
                }
                return false;
            }
        }

        /// <summary>
        ///     Is GS data expired
        /// </summary>
        public bool IsDataExpired => (DateTime.UtcNow - _lastUpdated).TotalHours > GoalsDataExpirationHours;

        /// <summary>
        ///     Goals data expiration in hours.
        /// </summary>
        private const int GoalsDataExpirationHours = 24 * 7; // One week

        /// <summary>
        ///     Last updated time.
        /// </summary>
        private DateTime _lastUpdated = DateTime.MinValue;

        /// <summary>
        ///     Create instance of <see cref="GoalService"/>
        /// </summary>
        public GoalService(IGoalDbService dbService, IGoalApiService apiService, IMembershipService membershipService, ISettingsService settingsService) {
            _dbService = dbService;
            _apiService = apiService;
            _membershipService = membershipService;
            _settingsService = settingsService;
            // Initialize reads the database and settings, so both services must be assigned before
            // it runs.
            Initialize();
        }

        /// <summary>
        ///     Initialize service.
        /// </summary>
        private void Initialize() {
            // A null result from the database is replaced by an empty list, so GoalSets is never
            // null and IsDataLoaded can call Any() on it.
            GoalSets = _dbService.GetGoalSetList() ?? new List<DBGoalSet>();
            // The last sync time is restored from settings so the one-week expiry survives
            // restarts; with no stored time, _lastUpdated stays far in the past and the data reads
            // as expired.
            _lastUpdated = _settingsService.GetSetting(DBSetting.Setting.GoalSetsSyncDate.ToString()).GetDateTime();
        }

        /// <summary>
        ///     Returns Goals data manager for current user
        /// </summary>
        public IUserGoalDataManager GetCurrentUserGoalDataManager() {
            if (_membershipService.CurrentMember == null) {
                return null;
            }

            // The manager is rebuilt whenever the signed-in member changes, so one member never
            // sees another member's cached goals.
            if (_currentUserGoalDataManager == null || _currentUserGoalDataManager.PartyId != _membershipService.CurrentMember.PartyId) {
                _currentUserGoalDataManager = new UserGoalDataManager(_membershipService.CurrentMember.PartyId, _membershipService, _apiService, _dbService);
            }

            return _currentUserGoalDataManager;
        }

        /// <summary>
        ///     (Re)Load data from server (GoalSetList and Goals)
        /// </summary>
        public async Task<ResponseWrapper<List<DBGoalSet>>> LoadGoalSetsFromServerAsync() {
            // Concurrent callers share one load keyed "GoalData" instead of starting parallel
            // downloads and database rewrites.
            return await TaskHelper.RunUnique("GoalData", LoadGoalSetsDataAsync);
        }

        /// <summary>
        ///     (Re)Load data from server (GoalSetList and Goals)
        /// </summary>
        private async Task<ResponseWrapper<List<DBGoalSet>>> LoadGoalSetsDataAsync()
        {

            var serverDataResponse = await GetDataFromServerAsync().ConfigureAwait(false);
            if (!serverDataResponse.Success) {
                return new ResponseWrapper<List<DBGoalSet>>(serverDataResponse.Status);
            }

            // GoalSets and the sync date change only after a fully successful download, so a
            // failed load leaves the cached data and its age untouched.
            GoalSets = SaveGoalSetDataToDb(serverDataResponse.Result);
            _lastUpdated = DateTime.UtcNow;
            // The sync date is saved after the database write; if the write throws, the stored
            // date stays old and the data still reads as expired.
            _settingsService.SaveSetting<DateTime>(DBSetting.Setting.GoalSetsSyncDate, _lastUpdated);
            return new ResponseWrapper<List<DBGoalSet>>(NetworkStatus.Success, GoalSets);
        }

        /// <summary>
        ///     Get data from server
        /// </summary>
        private async Task<ResponseWrapper<List<GoalSetResponse>>> GetDataFromServerAsync() {
            var responseWrapper = await _apiService.GetGoalSetListAsync(System.Threading.CancellationToken.None).ConfigureAwait(false);
            if (!responseWrapper.Success) {
                return new ResponseWrapper<List<GoalSetResponse>>(responseWrapper.Status);
            }

            var serverData = new List<GoalSetResponse>();
            var goalSetDetailsTasks = new List<Task<ResponseWrapper<GoalSetResponse>>>();

            // Detail requests for all sets are started together and awaited as one batch rather
            // than one after another.
            foreach (var id in responseWrapper.Result.Select(gs => gs.GoalSetId)) {
                goalSetDetailsTasks.Add(_apiService.GetGoalSetDetailsAsync(id, System.Threading.CancellationToken.None));
            }
            await Task.WhenAll(goalSetDetailsTasks).ConfigureAwait(false);
            foreach (var goalSetTask in goalSetDetailsTasks) {
                var goalSet = goalSetTask.Result;
                // A single failed detail request fails the whole load with that status, so partial
                // catalogues are never saved.
                if (!goalSet.Success) {
                    return new ResponseWrapper<List<GoalSetResponse>>(goalSet.Status);
                }
                serverData.Add(goalSet.Result);
            }

            // NOTE: as server returns even empty goals, we need to remove them as it's not allowed in DB
            foreach (var setData in serverData) {
                // NOTE: this is needed only for goals with null id as they cause primary key error on insert
                setData.Goals = setData.Goals.Where(g => g.GoalId.HasValue).ToList();
            }
            return new ResponseWrapper<List<GoalSetResponse>>(NetworkStatus.Success, serverData);
        }

        /// <summary>
        ///     Saves data from <see cref="GoalSetResponse"/> list to DB
        /// </summary>
        private List<DBGoalSet> SaveGoalSetDataToDb(List<GoalSetResponse> data) {
            // Each server set is converted to a database entity before the whole list replaces the
            // stored catalogue.
            var goalSetList = data.Select(gs => {
                return new DBGoalSet(gs);
            }).ToList();
            _dbService.SaveGoalSetList(goalSetList);
            return goalSetList;
        }
    }
}
