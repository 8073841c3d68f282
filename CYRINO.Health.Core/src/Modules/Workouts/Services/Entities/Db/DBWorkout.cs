/*
 * Catalogue workout row built from a network Workout, with tags and exercises as cascading
 * one-to-many children. The constructor copies the scalar fields and takes the duration from the
 * tags. It resets the completion and favourite flags and derives IsActive from the inactive date.
 */
using System;
using SQLite;
using SQLiteNetExtensions.Attributes;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBWorkout
    {
        /// <summary>
        /// Tags and Exercises are left null. The network workout's tags and exercises are not
        /// converted here.
        /// </summary>
        public DBWorkout(CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout.Workout workout)
        {
            Id = workout.id;
            Name = workout.name;
            Description = workout.description;
            DateCreated = workout.CreatedDate;
            Completed = false;
            // Duration stays null if tags is null or has no tag whose type is exactly "Duration".
            Duration = workout.tags?.Find(t => t.type == "Duration")?.value;
            IsFavorite = false;
            ModifiedDate = workout.ModifiedDate.ToDate();
            InactiveDate = workout.InactiveDate.ToDate();
            Type = workout.type;
			// True only when the converted inactive date equals DateTime.MinValue.
			IsActive = InactiveDate == DateTime.MinValue;
        }

        public DBWorkout() { }

        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The network workout's integer type, copied unchanged.
        /// </summary>
        public int Type { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateEnded { get; set; }
        public bool Completed { get; set; }
        /// <summary>
        /// Tag text as received. For example, a tag of type "Duration" with value "30" stores "30".
        /// </summary>
        public string Duration { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBWorkoutTag> Tags { get; set; }

        /// <summary>
        /// False for every workout built from network data.
        /// </summary>
        public bool IsFavorite { get; set; }
        public DateTime DateFavorited { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBWorkoutExercise> Exercises { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime InactiveDate { get; set; }
        public bool IsActive { get; set; }
    }
}
