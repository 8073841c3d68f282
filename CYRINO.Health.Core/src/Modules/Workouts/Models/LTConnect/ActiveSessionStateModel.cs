/*
 * Snapshot of a running session: the workout, seconds elapsed and whether it is paused.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Models.LTConnect
{
    public class ActiveSessionStateModel
    {
        public ZoneWorkoutSessionModel Workout { get; set; }

        public int SecondsElapsed { get; set; }

        public bool IsPaused { get; set; }
    }
}
