/*
 * A text type paired with an integer value. ZoneWorkoutSegment uses it for both duration and
 * target.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class TypeValuePair
    {
        public string type { get; set; }
        public int value { get; set; }

    }
}
