/*
 * One logged workout with snake_case property names. It holds the exercise type and segment with
 * their slugs, a nested ConnectedExercise, duration, calories, average heart rate, distance,
 * timestamps and a uuid.
 */
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ConnectedWorkout
    {
        public int id { get; set; }
        public DateTime date { get; set; }
        public string exercise_type { get; set; }
        public string exercise_type_slug { get; set; }
        public string exercise_segment { get; set; }
        public string exercise_segment_slug { get; set; }
        public bool show_distance { get; set; }
        public bool has_detail { get; set; }
        public ConnectedExercise exercise { get; set; }
        /// <summary>
        /// duration is a float, while calories_burned, avg_heart_rate and distance are doubles.
        /// </summary>
        public float duration { get; set; }
        public double calories_burned { get; set; }
        public double avg_heart_rate { get; set; }
        public double distance { get; set; }
        public DateTime created { get; set; }
        public DateTime updated { get; set; }
        public string uuid { get; set; }
    }
}
