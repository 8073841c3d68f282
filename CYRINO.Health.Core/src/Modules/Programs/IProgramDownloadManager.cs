namespace CYRINO.Health.Core.Modules.Programs
{
    /// <summary>
    /// Registered in Setup; ProgramDownloadManager implements it and adds no members.
    /// </summary>
    public interface IProgramDownloadManager
    {
    }
}
