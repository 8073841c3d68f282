/*
 * Exercise entry of a network workout, with its rest and its list of durations.
 */
using Newtonsoft.Json;
using SQLite;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class WorkoutExercise
    {
        /// <summary>
        /// Read from the JSON field "ExerciseId". DBWorkoutExercise uses it as the DBExercise
        /// foreign key.
        /// </summary>
        [JsonProperty("ExerciseId")]
        public int id { get; set; }
        public int rest { get; set; }
        public List<Duration> durations { get; set; }
        
    }
}
