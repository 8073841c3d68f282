/*
 * Tag row of an exercise, built from a network Tag and linked to DBExercise by ExerciseId. Its Id
 * is hashed from the tag's content.
 */
using System;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBTag
    {
        public DBTag(Tag tag, int exerciseId)
        {
            // Starts as empty text, so AlternateOf is never null even when the network value is
            // null or empty.
            AlternateOf = string.Empty;
            Type = tag.Type;
            Value = tag.Value;

            if (!String.IsNullOrEmpty(tag.Alternateof))
            {
                AlternateOf = tag.Alternateof;
            }

            ExerciseId = exerciseId;
            // Hashed from the exercise id, Type and Value, so a tag repeated in one exercise gets
            // the same Id. AlternateOf is not part of the hash, and ThumbUrl is neither hashed nor
            // copied.
            Id = new { exerciseId = ExerciseId, Type = Type, Value = Value }.GetHashCode();
        }


        public DBTag() { }

        [PrimaryKey]
        public int Id { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        public string AlternateOf { get; set; }

        public string ThumbUrl { get; set; }


        [ForeignKey(typeof(DBExercise))]
        public int ExerciseId { get; set; }

        /// <summary>
        /// Inverse foreign key relationship
        /// </summary>
        [ManyToOne]
        public DBExercise Exercise { get; set; }
    }
}
