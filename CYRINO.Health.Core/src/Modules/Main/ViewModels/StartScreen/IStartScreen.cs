namespace CYRINO.Health.Core.Modules.Main.ViewModels.StartScreen
{
    /// <summary>
    /// The start screen shown before legal consent.
    /// </summary>
    public interface IStartScreen
    {
    }
}
