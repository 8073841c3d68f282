namespace CYRINO.Health.Core.Services.Interfaces
{
    /// <summary>
    /// Marks a model that is loaded by a background task.
    /// </summary>
    public interface IAsyncTaskData
    {
    }
}
