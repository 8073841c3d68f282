
/*
 * Holds the rating values. None is 0, and Good, OK and Poor are 2, 3 and 4, so no member has the
 * value 1.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum WorkoutRatingValreRix
    {
        None,

        Good = 2,

        OK,

        Poor,
    }
}
