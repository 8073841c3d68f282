
/*
 * Lists the training card kinds, eighteen values numbered in declaration order from
 * StrengthTraining (0) to Plans (17). Inserting a member in the middle shifts the number of every
 * member after it.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum TrainingCardsEnum
    {
        StrengthTraining,

        HearthRateTraining,

        StrengthWorkouts,

        CardioWorkouts,

        Exercises,

        FreeFlow,

        Favorites,

        History,

        WithoutCardioMonitor,

        VideoTutorials,

        VideoHistory,

        ClassVideos,
        FindWorkout,
        WorkoutVideos,
        MyWorkouts,
        ViewAllVideos,
        ZoneCardioWorkouts,
        Plans,
    }
}
