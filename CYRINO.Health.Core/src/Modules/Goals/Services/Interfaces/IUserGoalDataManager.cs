/*
 * Per-party manager of user goals: it holds the loaded goals and reloads them from the server,
 * which is its only asynchronous call. Creating, deleting, tracking, stopping or dismissing a goal
 * is synchronous and returns an id, a flag or the new tracking entry. UserGoalsDataLoaded is
 * declared for listeners, and StartDelayedSyncronization is a separate call.
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Models;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;

namespace CYRINO.Health.Core.Modules.Goals.Services.Interfaces
{
    public interface IUserGoalDataManager
    {
        int PartyId { get; }
        List<IUserGoalModel> UserGoalsData { get; }
        
        bool MustLoadData { get; }
        Task<ResponseWrapper<List<IUserGoalModel>>> GetUserGoalsFromServerAsync();

        /// <summary>
        /// Three overloads create a goal from custom text, from a catalogue goal, or from an
        /// existing model; each returns the new goal's Guid.
        /// </summary>
        Guid CreateCustomUserGoal(DBGoalSet goalSet, string goalText); 
        Guid CreateUserGoal(DBGoalSet goalSet, DBGoal goal); 
        Guid CreateUserGoal(IUserGoalModel userGoal);

        bool DeleteUserGoal(Guid userGoalId);

        bool StopTrackingUserGoal(Guid userGoalId);
        IUserGoalTrackingModel TrackUserGoal(Guid userGoalId, bool trackState, DateTimeOffset dateTime);

        void StartDelayedSyncronization();

        bool DismissUserGoalForToday(Guid userGoalId);

        event EventHandler<EventArgs> UserGoalsDataLoaded;
      
    }
}
