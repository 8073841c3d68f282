/*
 * Zone workout with names, alternate names and a sequence number. It holds its own segments and a
 * list of ZoneWorkoutTemplate entries, each with segments of its own.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ZoneWorkout
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string alt_name { get; set; }
        public string alt_description { get; set; }
        public int sequence { get; set; }
        public List<ZoneWorkoutSegment> segments { get; set; }
        public List<ZoneWorkoutTemplate> workouts { get; set; }
    }
}
