/*
 * Type and value tag attached to a user workout through WorkoutKey, which holds the DBUserWorkout
 * Key. Its Id is auto-incremented.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBUserTag
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        [ForeignKey(typeof(DBUserWorkout))]
        public string WorkoutKey { get; set; }
        [ManyToOne]
        public DBUserWorkout Workout { get; set; }

        /// <summary>
        /// WorkoutKey is not set here, so it must be linked to a workout separately.
        /// </summary>
        public DBUserTag(string type, string value)
        {
            this.Type = type;
            this.Value = value;
        }

        public DBUserTag()
        {

        }
    }
}
