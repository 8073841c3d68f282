/*
 * Two states: a cardio workout can be continued or should be finished.
 */
namespace CYRINO.Health.Core
{
    public enum CardioWorkoutState
    {
        CanBeContinued,
        ShouldBeFinished
    }
}
