namespace CYRINO.Health.Core.Services.Workout
{
    /// <summary>
    /// A finished strength workout result, with its rating and note.
    /// </summary>
    public interface IStrengthWorkoutResult : IWorkoutResult, IRated
    {
    }
}
