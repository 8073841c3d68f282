/*
 * Declares handling of a started workout: initializing from an incomplete one, building a continue
 * confirmation alert, exposing its WorkoutType and key, cancelling it, and creating an
 * AlbevanViewModelParameter.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    public interface IWorkoutStartedService
    {
        void InitializeServiceWithIncompleteWorkout();

        AlertConfirmation GetContinueConfirmationAlert();
        
        WorkoutType WorkoutType { get; }

        string WorkoutKey { get; }

        void CancelCurrentWorkout();

        AlbevanViewModelParameter CreateParameters();
    }
}
