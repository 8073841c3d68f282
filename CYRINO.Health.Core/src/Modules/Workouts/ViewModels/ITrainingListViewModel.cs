namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    /// <summary>
    /// Marks the training home list screen.
    /// </summary>
    public interface ITrainingListViewModel
    {
    }
}
