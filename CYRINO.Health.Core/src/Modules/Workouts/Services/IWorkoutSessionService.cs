using CYRINO.Health.Core.Modules.Workouts.Controller;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Starts and finishes zone workout sessions and keeps the single active controller.
    /// </summary>
    public interface IWorkoutSessionService
    {
        #region Public Methods

        /// <summary>
        /// The listener receives location updates for the session being started.
        /// </summary>
        IWorkoutSessionController StartWorkoutSession(ZoneWorkoutSessionModel workoutSession, ILocationListener listener);

        /// <summary>
        /// Pass isCancelled as true to end the session as cancelled.
        /// </summary>
        WorkoutSessionResult FinishWorkoutSession(bool isCancelled = false);

        /// <summary>
        /// Get controller class of active workout session
        /// Will return NULL if there is no active session
        /// </summary>
        IWorkoutSessionController ActiveSessionController { get; }

        /// <summary>
        /// Stops the service from running in the foreground.
        /// </summary>
        void StopServiceInForeground();

        /// <summary>
        /// Clear/Remove current location listener
        /// </summary>
        void ClearLocationListener();

        /// <summary>
        /// Set new/Update existing location listener
        /// </summary>
        /// <param name="listener"></param>
        void UpdateLocationListener(ILocationListener listener);

        #endregion Public Methods
    }
}
