/*
 * Holds fixed identifier strings for notification types, here device disconnection.
 */
namespace CYRINO.Health.Core.LocalNotifications
{
    public class NotificationType
    {
        public const string DeviceDisonnected = "662072dd-daf5-457c-8584-0eb0ea1c9ff2";
    }
}
