/*
 * Template inside a ZoneWorkout with an integer duration, a sequence, its own segments and a
 * workout_guid string.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ZoneWorkoutTemplate
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int duration { get; set; }
        public int sequence { get; set; }
        public List<ZoneWorkoutSegment> segments { get; set; }
        public string workout_guid { get; set; }
    }
}
