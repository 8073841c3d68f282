/*
 * Type and value tag of a network workout. DBWorkout reads its "Duration" tag, and DBWorkoutTag
 * trims both fields.
 */
using Newtonsoft.Json;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class WorkoutTag
    {
        public string type { get; set; }
        public string value { get; set; }
    }
}
