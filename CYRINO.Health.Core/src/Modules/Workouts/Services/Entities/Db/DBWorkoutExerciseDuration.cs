/*
 * One duration entry of a workout exercise, with its type, value and rest. It is linked to
 * DBWorkoutExercise through ExerciseId and keyed by a hashed Id.
 */
using System;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBWorkoutExerciseDuration
    {
        public DBWorkoutExerciseDuration() { }
        public DBWorkoutExerciseDuration(Duration duration, int exerciseId, int order)
        {

            Type = duration.type;
            Value = duration.value;
            Rest = duration.Rest;
            ExerciseId = exerciseId;
            // Hash of the exercise id and the order, so orders must differ within one exercise or
            // the entries share a key. The duration's target is not stored.
            Id = new { ExerciseId = exerciseId, Order = order }.GetHashCode();
        }

        [PrimaryKey]
        public int Id { get; set; }
        /// <summary>
        /// Refers to the parent's ExerciseId, which is DBWorkoutExercise's hashed primary key.
        /// </summary>
        [ForeignKey(typeof(DBWorkoutExercise))]
        public int ExerciseId { get; set; }
        [ManyToOne]
        public DBWorkoutExercise WorkoutExercise { get; set; }
        public string Type { get; set; }
        public int Value { get; set; }
        public int Rest { get; set; }
    }
}
