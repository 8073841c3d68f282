namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio
{
    /// <summary>
    /// Marks the cardio workout recap screen.
    /// </summary>
    public interface ICardioWorkoutRecapViewModel
    {
    }
}
