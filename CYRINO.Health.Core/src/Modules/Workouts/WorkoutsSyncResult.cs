/*
 * Declares WorkoutsSyncResult, a public class whose only member is an empty parameterless
 * constructor. It holds no state and has no behavior, so it adds nothing beyond its type.
 */
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using Plugin.Connectivity;
using WorkoutResults = CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout.WorkoutResults;

namespace CYRINO.Health.Core.Modules.Workouts
{
    public class WorkoutsSyncResult
    {
        public WorkoutsSyncResult()
        {
        }
    }
}
