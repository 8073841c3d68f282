namespace CYRINO.Health.Core.Modules.Login.ViewModels
{
    /// <summary>
    /// The login help screen.
    /// </summary>
    public interface ILoginHelpViewModel
    {
    }
}
