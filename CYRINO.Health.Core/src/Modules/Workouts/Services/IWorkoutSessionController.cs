/*
 * Declares control of a running workout session: pause and resume, an int TimeElapsed, the
 * IsFinished and IsPaused flags, an OnTimerTick event, an async ZoneWorkoutSessionModel, and the
 * recorded locations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Models;
using CYRINO.Health.Core.Modules.Workouts.Controller;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
	public interface IWorkoutSessionController
	{
		event TimerTickEventHandler OnTimerTick;

		bool IsFinished { get; }

		bool IsPaused { get; }

		int TimeElapsed { get; }

		void Pause();

		void Resume();

		Task<ZoneWorkoutSessionModel> GetSessionModel();

		List<LocationDataModel> GetLocations();
	}
}
