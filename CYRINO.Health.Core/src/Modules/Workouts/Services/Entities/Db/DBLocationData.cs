/*
 * Location sample stored as JSON through DBBaseModel and tied to a workout session by
 * DBWorkoutSessionKey.
 */
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBLocationData : DBBaseModel<LocationDataModel>
    {
        public string DBWorkoutSessionKey { get; set; }
    }
}
