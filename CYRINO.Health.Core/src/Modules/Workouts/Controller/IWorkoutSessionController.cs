/*
 * Declares the delegate behind IWorkoutSessionController.OnTimerTick, which carries
 * TimerTickEventArgs.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Controller
{
	public delegate void TimerTickEventHandler(object sender, TimerTickEventArgs e);
}
