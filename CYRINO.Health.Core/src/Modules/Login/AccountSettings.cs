/*
 * Exposes the unread local message count from the registered ILocalMessageService. When the
 * IsHandleNotifications flag is set, the count reads as zero and no query is made.
 */
using MvvmCross.Platform;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Core.Modules.Login
{
    public static class AccountSettings
    {
        static int _notificationsCount;
        public static bool IsHandleNotifications { set; get; }
       
        public static int NotificationsCount 
        {
            get{ 
                if (IsHandleNotifications)
                {
                    return 0;
                }
                // Every read re-queries the service, so the backing field only keeps the last
                // fetched or assigned value.
                _notificationsCount = GetNotificationsCount();
                return _notificationsCount;
            }
            set{
                _notificationsCount = value;
            }
        }

        private static int GetNotificationsCount()
        {
            return Mvx.Resolve<ILocalMessageService>().GetUnreadCount();
        }
    }
}
