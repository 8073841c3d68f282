/*
 * One segment with a description, action and sequence. Its duration and target are each a
 * TypeValuePair.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ZoneWorkoutSegment
    {
        public int id { get; set; }
        public string description { get; set; }
        public string action { get; set; }
        public int sequence { get; set; }
        public TypeValuePair duration { get; set; }
        public TypeValuePair target { get; set; }
    }
}
