namespace CYRINO.Health.Core.ViewModels.Interfaces
{
    /// <summary>
    /// Marks a screen shown as an interrupting dialog over the current one.
    /// </summary>
    public interface IInterruptionDialogNavigation
    {
    }
}
