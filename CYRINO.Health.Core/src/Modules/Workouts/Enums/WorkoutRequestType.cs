
/*
 * Selects which workouts a request covers. Both is the zero default, and GetWorkouts also uses it
 * as its default.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum WorkoutRequestType
    {
        Both,
        Cardio,
        Strength
    }
}
