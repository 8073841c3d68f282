/*
 * Network workout with exercises and tags. CreatedDate arrives as a DateTime, while ModifiedDate
 * and InactiveDate are strings that DBWorkout converts.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class Workout
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int type { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// JsonIgnore stops Newtonsoft.Json from reading or writing videos.
        /// </summary>
        [JsonIgnore]
        public WorkoutVideo videos { get; set; }
        public List<WorkoutExercise> exercises { get; set; }
        public List<WorkoutTag> tags { get; set; }
        public string ModifiedDate { get; set; }
        public string InactiveDate { get; set; }

    }
}
