
/*
 * Lists the cardio overview sections. Max comes last, so its value, 3, equals the number of
 * members before it.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
   public enum CardioOverviewSection
    {
        Intervals,
        Description,
        Buttons,
        Max
    }
}
