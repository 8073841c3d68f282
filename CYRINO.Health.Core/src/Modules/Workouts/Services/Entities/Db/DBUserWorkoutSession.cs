/*
 * Session row for a started workout, keyed by the workout key. It holds the user, the start time
 * and the WorkoutType.
 */
using SQLite;
using CYRINO.Health.Core.Enums;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBUserWorkoutSession
    {
        public DBUserWorkoutSession()
        {
        }

        /// <summary>
        /// The start time fills both DateCreated and DateStarted. workoutKey becomes the primary
        /// key, so there is one row per workout key.
        /// </summary>
        public DBUserWorkoutSession(string workoutKey, string userLogin, DateTime dateStarted, WorkoutType type)
        {
            Key = workoutKey;
            UserLogin = userLogin;
            DateCreated = dateStarted;
            DateStarted = dateStarted;
            WorkoutType = type;
        }

        [PrimaryKey]
        public string Key { get; set; }
        public string UserLogin { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateStarted { get; set; }
        public WorkoutType WorkoutType { get; set; }
    }
}
