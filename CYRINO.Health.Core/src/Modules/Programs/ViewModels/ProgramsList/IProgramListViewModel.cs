namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList
{
    /// <summary>
    /// Marks the programs list screen; nothing is called through it.
    /// </summary>
    public interface IProgramListViewModel
    {
    }
}
