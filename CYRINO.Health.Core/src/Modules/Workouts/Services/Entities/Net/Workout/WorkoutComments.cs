/*
 * Rating and comment pair whose ToString returns its JSON. For example, Rating 4 and Comments
 * "Good" give {"Rating":4,"Comments":"Good"}.
 */
using Newtonsoft.Json;
using SQLite;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Workout
{
    public class WorkoutComments
    {
        public WorkoutComments() { }

        public int Rating { get; set; }
        public string Comments { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
