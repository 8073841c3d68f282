/*
 * Abstracts showing local notifications and cancelling them one at a time by integer id or all at
 * once.
 */
using CYRINO.Health.Core.LocalNotifications;

namespace CYRINO.Health.Core.LocalNotifications
{
    public interface ILocalNotificationService
    {
        void Notify(LocalNotification notification);
        void CancelNotification(int id);
        void CancelAllNotifications();
    }
}
