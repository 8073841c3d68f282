/*
 * Stores an exercise with its videos, steps and tags as SQLite rows. They are linked by
 * SQLiteNetExtensions one-to-many relations that cascade on read, insert and delete. One
 * constructor gives empty defaults. The other copies the scalar fields from the network Exercise
 * and derives IsActive from its inactive date. Video returns the first stored video, and
 * ContainsTagWithName searches the tag list.
 */
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    [Attributes.Preserve(AllMembers = true)]
    public class DBExercise
    {
        public DBExercise()
        {
            Name = string.Empty;
            Description = string.Empty;
            Id = 0;
            Steps = new List<DBStep>();
            Tags = new List<DBTag>();
            ExerciseVideos = new List<DBExerciseVideo>();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one leaves ExerciseVideos, Steps and Tags
        /// null. They must be assigned before Video or ContainsTagWithName is used.
        /// </summary>
        public DBExercise(Exercise exercise)
        {
            Name = exercise.Name;
            Description = exercise.Description;
            Id = exercise.Id;
            ModifiedDate = exercise.ModifiedDate.ToDate();
            InactiveDate = exercise.InactiveDate.ToDate();
			// Active only when the converted inactive date equals DateTime.MinValue, the default
			// DateTime value.
			IsActive = InactiveDate == DateTime.MinValue;
        }

        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBExerciseVideo> ExerciseVideos { get; set; }

        /// <summary>
        /// Not mapped to a column. Returns null when the exercise has no videos.
        /// </summary>
        [Ignore]
        public DBExerciseVideo Video
        {
            get
            {
                return this.ExerciseVideos.FirstOrDefault();
            }
        }

        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBStep> Steps { get; set; }
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<DBTag> Tags { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime InactiveDate { get; set; }
        public bool IsActive { get; set; }

        public bool ContainsTagWithName(string name)
        {
            // Matches Value exactly and case-sensitively, and ignores Type.
            return Tags.FirstOrDefault(t => t.Value == name) != null;
        }
    }
}
