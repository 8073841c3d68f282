
/*
 * Lists the eight selectable workout cards, from Cardio (0) to MyWorkouts (7).
 */
namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Select
{
    public enum WorkoutCard
    {
        Cardio,

        Strength,

        Favorites,

        History,
        FindTemplates,
        CreateWorkout,
        Browse,
        MyWorkouts
    }
}
