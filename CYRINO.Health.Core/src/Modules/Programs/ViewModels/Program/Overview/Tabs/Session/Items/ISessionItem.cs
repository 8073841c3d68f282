namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items
{
    /// <summary>
    /// Marks a row of the sessions tab; nothing is called through it.
    /// </summary>
    public interface ISessionItem
    {
    }
}
