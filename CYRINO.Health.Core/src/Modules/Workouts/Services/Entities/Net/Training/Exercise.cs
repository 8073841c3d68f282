/*
 * Network exercise with tags, media and steps. ModifiedDate and InactiveDate arrive as strings and
 * are converted later by DBExercise. GetTags expands comma-separated tag values into one tag per
 * value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training
{
    public class Exercise
    {
        public Exercise()
        {
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<Tag> Tags { get; set; }
        /// <summary>
        /// The JSON field "Media" fills Videos.
        /// </summary>
        [JsonProperty("Media")]
        public List<ExerciseVideo> Videos { get; set; }
        public List<Step> Steps { get; set; }
        public string ModifiedDate { get; set; }
        public string InactiveDate { get; set; }

        /// <summary>
        /// Tags must not be null, and tags with null or empty values are skipped. A "Muscle" tag
        /// with "Chest,Back" gives two tags carrying only Type and Value, while a single value
        /// keeps the original instance. Parts are not trimmed, so "Chest, Back" yields " Back", and
        /// "Chest," yields an empty value.
        /// </summary>
        public List<Tag> GetTags()
        {
            var tagList = new List<Tag>();
            foreach(var tag in Tags)
            {
                if(!string.IsNullOrEmpty(tag.Value))
                {
                    var type = tag.Type;
                    var recomposedTag = tag.Value.Split(',').ToList();
                    if(recomposedTag.Count > 1)
                    {
                        foreach(var t in recomposedTag)
                        {
                            var recomposedT = new Tag();
                            recomposedT.Type = type;
                            recomposedT.Value = t;

                            tagList.Add(recomposedT);
                        }
                    } 
                    else
                    {
                        tagList.Add(tag);
                    }
                }
            }
            // Tag does not override Equals, so Distinct drops only repeated references, not
            // separate tags with equal text.
            return tagList.Distinct().ToList();
        }
    }
}
