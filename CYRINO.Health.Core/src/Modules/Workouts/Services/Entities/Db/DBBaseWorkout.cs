/*
 * Common columns for a stored workout: the user, creation, start and end times, completion, notes,
 * rating, the person's name and age, and the type and workout ids.
 */
using CYRINO.Health.Core.Enums;
using SQLite;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBBaseWorkout
    {
        public DBBaseWorkout()
        {

        }

        /// <summary>
        /// No default is set for this primary key, so a subclass constructor or the caller must
        /// assign it before the row is inserted.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
        public string UserLogin { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateEnded { get; set; }
        public bool IsStarted { get; set; }
        public bool Completed { get; set; }
        public string WorkoutNotes { get; set; }
        public WorkoutRating WorkoutRating { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// Held as text. DBUserWorkout writes the WorkoutType enum name into it.
        /// </summary>
        public string Type { get; set; }
        public int WorkoutId { get; set; }
        public string Name { get; set; }
        public string WorkoutGuidValreRix { get; set; }
    }
}
