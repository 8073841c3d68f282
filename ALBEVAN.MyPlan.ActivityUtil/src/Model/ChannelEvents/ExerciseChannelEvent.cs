/*
 * Channel event that carries an exercise id along with durations, tags and exercises, reusing the
 * same types that ExerciseDetail holds.
 */
using System.Collections.Generic;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents
{
    public class ExerciseChannelEvent : Activity.Channel.Event
    {
        public int ExerciseId { get; set; }

        public ICollection<Duration> Durations { get; set; }
        public ICollection<Tag> Tags { get; set; }
        public ICollection<Exercise> Exercises { get; set; }
    }
}
