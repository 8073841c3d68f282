/*
 * Type and value target nested in a Duration. DBWorkoutExerciseDuration does not store it.
 */
using Newtonsoft.Json;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class Target
    {
        public string type { get; set; }
        public int value { get; set; }
    }
}
