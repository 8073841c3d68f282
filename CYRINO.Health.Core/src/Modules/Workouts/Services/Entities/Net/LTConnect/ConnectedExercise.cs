/*
 * Exercise record with snake_case property names such as exercise_type_slug. Its id is text,
 * unlike the integer id of ConnectedWorkout.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.LTConnect
{
    public class ConnectedExercise
    {
        public string exercise_type { get; set; }
        public string exercise_type_slug { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool status { get; set; }
    }
}
