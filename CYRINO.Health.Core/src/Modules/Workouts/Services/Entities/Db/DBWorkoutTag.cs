/*
 * Tag row of a catalogue workout, built from a network WorkoutTag and linked to DBWorkout by
 * WorkoutId.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;
using System;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBWorkoutTag
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string type { get; set; }
        public string value { get; set; }

        [ForeignKey(typeof(DBWorkout))]
        public int WorkoutId { get; set; }
        [ManyToOne]
        public DBWorkout Workout { get; set; }

        public DBWorkoutTag(WorkoutTag tag, int workoutId)
        {
            // type and value must not be null, because Trim throws on null. Trimming stores "
            // Duration " as "Duration".
            type = tag.type.Trim();
            value = tag.value.Trim();
            WorkoutId = workoutId;
            // Hashed from the workout id and the trimmed text, so values that differ only in
            // surrounding spaces get the same Id.
            Id = new { WorkoutId, type, value }.GetHashCode();
        }

        public DBWorkoutTag() { }
    }
}
