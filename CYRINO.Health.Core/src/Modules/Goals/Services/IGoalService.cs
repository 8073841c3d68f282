/*
 * Abstracts the goal service: flags telling whether goal sets are loaded or expired, the cached
 * goal set list, a loader that fetches them from the server, and access to the current user's goal
 * data manager.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.GoalService.Dto.Request;
using CYRINO.GoalService.Dto.Response;

namespace CYRINO.Health.Core.Modules.Goals.Services
{
    public interface IGoalService
    {
        bool IsDataLoaded { get; }
        bool IsDataExpired { get; }

        List<DBGoalSet> GoalSets { get; }

        IUserGoalDataManager GetCurrentUserGoalDataManager();
        Task<ResponseWrapper<List<DBGoalSet>>> LoadGoalSetsFromServerAsync();

    }
}
