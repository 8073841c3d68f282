namespace CYRINO.Health.Core.Modules.Workouts.Services
{
    /// <summary>
    /// Declares a single call that shows a message with a title.
    /// </summary>
    public interface INotificationService
    {
        void ShowMessage(string title, string message);
    }
}
