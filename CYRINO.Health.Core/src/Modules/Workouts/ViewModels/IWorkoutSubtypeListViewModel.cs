namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    /// <summary>
    /// Marks the workout subtype list screens.
    /// </summary>
    public interface IWorkoutSubtypeListViewModel
    {
    }
}
