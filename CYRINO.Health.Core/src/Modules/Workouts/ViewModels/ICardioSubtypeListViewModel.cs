namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    /// <summary>
    /// Marks the cardio subtype list screen.
    /// </summary>
    public interface ICardioSubtypeListViewModel
    {
    }
}
