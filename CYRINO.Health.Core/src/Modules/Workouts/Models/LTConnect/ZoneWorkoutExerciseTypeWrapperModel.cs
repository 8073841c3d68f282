/*
 * Serializable wrapper that holds one zone workout model, stored by reference.
 */
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ZoneWorkoutExerciseTypeWrapperModel : SerializableModel
    {
        public ZoneWorkoutExerciseTypeWrapperModel(ZoneWorkoutModel workoutModel)
        {
            WorkoutModel = workoutModel;
        }

        public ZoneWorkoutModel WorkoutModel { get; set; }
    }
}
