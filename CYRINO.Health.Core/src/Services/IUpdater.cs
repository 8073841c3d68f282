namespace CYRINO.Health.Core.Services
{
    /// <summary>
    /// Declares an update step that runs against a DbWorker and returns a bool.
    /// </summary>
    public interface IUpdater
    {
        bool ExecuteUpdate(DbWorker dbWorker);
    }
}
