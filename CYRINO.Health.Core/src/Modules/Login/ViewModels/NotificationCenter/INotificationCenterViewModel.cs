namespace CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter
{
    /// <summary>
    /// The notification center screen.
    /// </summary>
    public interface INotificationCenterViewModel
    {
    }
}
