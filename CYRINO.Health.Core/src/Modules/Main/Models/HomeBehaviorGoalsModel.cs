/*
 * Wraps the user goal data manager for the home screen. It filters the manager's in-memory goals
 * and forwards loading, tracking and dismissal calls. The goal queries read whatever UserGoalsData
 * currently holds. GoalsMustBeLoaded and DownloadGoalsAsync expose the manager's own load flag and
 * server fetch.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Main.Models
{
    public class HomeBehaviorGoalsModel
    {
        private readonly IUserGoalDataManager _userGoalDataManager;

        public HomeBehaviorGoalsModel(IUserGoalDataManager userGoalDataManager)
        {
            _userGoalDataManager = userGoalDataManager;
        }

        /// <summary>
        /// A goal is active today when it has not ended and its start date is today or earlier,
        /// comparing date parts only. For example, a goal starting tomorrow is left out, while one
        /// started last week and not ended is kept.
        /// </summary>
        public List<IUserGoalModel> GetTodayActiveGoals()
        {
            return
                _userGoalDataManager.UserGoalsData.Where(
                    x => !x.IsEnded && x.StartDate.Date <= DateTimeOffset.Now.Date).ToList();
        }

        /// <summary>
        /// Picks one of three states: no goals at all, at least one goal not ended, or goals that
        /// have all ended.
        /// </summary>
        public UserGoalsTrackingState GetUserGoalsTrackState()
        {
            var userGoals = _userGoalDataManager.UserGoalsData;
            if (userGoals.IsEmpty())
            {
                return UserGoalsTrackingState.NoGoalsEver;
            }

            var haveActiveGoals = userGoals.Any(x => !x.IsEnded);
            return haveActiveGoals ? UserGoalsTrackingState.HasActiveGoals : UserGoalsTrackingState.NoActiveGoals;
        }

        /// <summary>
        /// Read-only pass-through of the manager's flag; this model does no loading on its own.
        /// </summary>
        public bool GoalsMustBeLoaded { get { return _userGoalDataManager.MustLoadData; } }

        public Task<ResponseWrapper<List<IUserGoalModel>>> DownloadGoalsAsync()
        {
            return _userGoalDataManager.GetUserGoalsFromServerAsync();
        }

        public List<IUserGoalModel> UserGoalsData => _userGoalDataManager.UserGoalsData;

        public bool TrackUserGoal(Guid userGoalId, bool trackState, DateTimeOffset dateTime)
        {
            // Success is taken to mean a non-null result from the data manager.
            return _userGoalDataManager.TrackUserGoal(userGoalId, trackState, dateTime) != null;
        }

        public bool DismissUserGoalForToday(Guid userGoalId)
        {
            return _userGoalDataManager.DismissUserGoalForToday(userGoalId);
        }
    }
}
