/*
 * Video row for an exercise, keyed by its thumbnail path and linked back to DBExercise through
 * ExerciseId.
 */
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBExerciseVideo
    {
        /// <summary>
        /// A null video leaves every field null, including the ThumbUrl primary key.
        /// </summary>
        public DBExerciseVideo(Net.Training.ExerciseVideo video)
        {
            if(video != null)
            {
                Description = video.Description;
                // Appends the extension, so "squat" becomes "squat.jpg". A null name gives ".jpg",
                // because string.Format writes null as empty.
                ThumbUrl = string.Format("{0}.{1}", video.ThumbUrl, "jpg");
                VideoUrl = video.VideoUrl;
                PhotoUrl = string.Format("{0}.{1}", video.PhotoUrl, "jpg");
            }
        }

        public DBExerciseVideo() { }


        public string Description { get; set; }

        [PrimaryKey]
        public string ThumbUrl { get; set; }

        public string VideoUrl { get; set; }

        public string PhotoUrl { get; set; }

        [ForeignKey(typeof(DBExercise))]
        public int ExerciseId { get; set; }
        [ManyToOne]
        public DBExercise Exercise { get; set; }
    }
}
