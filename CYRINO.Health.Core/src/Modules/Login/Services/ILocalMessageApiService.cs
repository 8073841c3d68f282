/*
 * Abstracts downloading local notifications for a member id as a list inside a ResponseWrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Login.Models;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILocalMessageApiService
    {
        Task<ResponseWrapper<List<LocalNotification>>> DownloadLocalNotifications(string memberId);
    }
}
