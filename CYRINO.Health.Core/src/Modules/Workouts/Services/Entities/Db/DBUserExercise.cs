/*
 * An exercise inside a user's workout. It links an exercise id to a DBUserWorkout through Key and
 * owns its sets, which cascade on read, insert and delete.
 */
using System.Collections.Generic;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBUserExercise
    {
        public DBUserExercise() {}

        /// <summary>
        /// Sets stays null here until it is assigned. Id is filled in by SQLite on insert through
        /// AutoIncrement.
        /// </summary>
        public DBUserExercise(int exerciseId, string workoutKey)
        {
            ExerciseId = exerciseId;
            Key = workoutKey;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int ExerciseId { get; set; }
        /// <summary>
        /// Holds the parent DBUserWorkout's Key, not an exercise key.
        /// </summary>
        [ForeignKey(typeof(DBUserWorkout))]
        public string Key { get; set; }
        [ManyToOne]
        public DBUserWorkout Workout { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBUserExerciseSet> Sets { get; set; }
        public bool DidComplete { get; set; }
    }
}
