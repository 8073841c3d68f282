using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    /// <summary>
    /// Link row that joins a catalogue workout to a catalogue exercise, with its rest time and
    /// position.
    /// </summary>
    public class DBWorkoutExercise
    {
        public DBWorkoutExercise() { }

        public DBWorkoutExercise(WorkoutExercise e, int workoutId, int order)
        {
            Id = e.id;
            WorkoutId = workoutId;
            // Primary key hashed from the exercise and workout ids. The same exercise listed twice
            // in one workout gets one key here, and WorkoutDbService gives the later one its own.
            ExerciseId = new { Id, WorkoutId }.GetHashCode();
            RestDuration = e.rest;
            Order = order;
        }

        [PrimaryKey]
        public int ExerciseId { get; set; }
        [ForeignKey(typeof(DBExercise))]
        public int Id { get; set; }
        public int RestDuration { get; set; }
        [ForeignKey(typeof(DBWorkout))]
        public int WorkoutId { get; set; }
        [ManyToOne]
        public DBWorkout Workout { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBWorkoutExerciseDuration> Durations { get; set; }
        /// <summary>
        /// Read only, so saving this row never writes the shared exercise.
        /// </summary>
        [ManyToOne(CascadeOperations = CascadeOperation.CascadeRead, ReadOnly = true)]
        public DBExercise Exercise { get; set; }
        public int Order { get; set; }
    }
}
