/*
 * Network video entry. The JSON names ThumbName, VideoName and PhotoName fill the Url properties,
 * and DBExerciseVideo appends ".jpg" to the thumb and photo.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training
{
    public class ExerciseVideo
    {
        public ExerciseVideo()
        {
        }


        public string Description { get; set; }

        [JsonProperty(PropertyName = "ThumbName")]
        public string ThumbUrl { get; set; }

        [JsonProperty(PropertyName = "VideoName")]
        public string VideoUrl { get; set; }

        [JsonProperty(PropertyName = "PhotoName")]
        public string PhotoUrl { get; set; }

    }
}
