/*
 * Description, thumbnail and url of a workout video. Workout.videos excludes it from JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class WorkoutVideo
    {
        public string description { get; set; }
        public string thumb { get; set; }
        public string url { get; set; }
    }
}
