/*
 * Duration entry of a workout exercise: a type, an integer value, a nested target and Rest.
 */
using Newtonsoft.Json;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class Duration
    {
        public string type { get; set; }
        public int value { get; set; }
        public Target target { get; set; }
        public int Rest { get; set; }
    }
}
