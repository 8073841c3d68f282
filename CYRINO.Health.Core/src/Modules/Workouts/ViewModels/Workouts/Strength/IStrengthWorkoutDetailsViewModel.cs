namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    /// <summary>
    /// Marks the strength workout details screen.
    /// </summary>
    public interface IStrengthWorkoutDetailsViewModel
    {
    }
}
