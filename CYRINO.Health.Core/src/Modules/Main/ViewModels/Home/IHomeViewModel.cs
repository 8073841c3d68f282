namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home
{
    /// <summary>
    /// The home screen, as Setup registers it.
    /// </summary>
    public interface IHomeViewModel
    {
    }
}
