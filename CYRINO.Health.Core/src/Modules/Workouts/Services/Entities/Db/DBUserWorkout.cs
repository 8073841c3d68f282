/*
 * A user's own workout: the base columns plus tags and exercises as cascading one-to-many
 * children. Both copy constructors start from the parameterless one, so the lists are empty rather
 * than null. Each copy then gets a new GUID Key, the given user, the source's workout id and name,
 * and the type "Strength".
 */
using System;
using System.Collections.Generic;
using CYRINO.Health.Core.Enums;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBUserWorkout : DBBaseWorkout
    {

        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBUserTag> Tags { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBUserExercise> Exercises { get; set; }

        public DBUserWorkout()
        {
            Tags = new List<DBUserTag>();
            Exercises = new List<DBUserExercise>();
        }

        /// <summary>
        /// WorkoutId comes from the catalogue DBWorkout.Id. The catalogue workout's tags and
        /// exercises are not copied.
        /// </summary>
        public DBUserWorkout(DBWorkout workout, string userKey) : this()
        {
            UserLogin = userKey;
            Key = Guid.NewGuid().ToString();
            WorkoutId = workout.Id;
            // Calling ToString on an enum member gives its name, so Type holds "Strength".
            Type = WorkoutType.Strength.ToString();
            Name = workout.Name;
        }

        /// <summary>
        /// Copies only WorkoutId and Name from another user workout. Its tags, exercises, notes and
        /// dates are not carried over.
        /// </summary>
        public DBUserWorkout (DBUserWorkout workout, string userKey): this()
        {
            this.UserLogin = userKey;
            this.Key = Guid.NewGuid().ToString();
            this.WorkoutId = workout.WorkoutId;
            this.Type = WorkoutType.Strength.ToString();
            this.Name = workout.Name;
        }
    }
}
