/*
 * Downloads the member's local notifications with one GET request and returns them in a
 * ResponseWrapper; any exception becomes an error wrapper built by the base class instead of being
 * thrown.
 */
namespace CYRINO.Health.Core.Modules.Login.Services
{
    using CYRINO.Health.Core.Services;
    using CYRINO.Health.Core.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Models;
    using Entity.Net;
    using Enums;

    public class LocalMessageApiService : BaseApiService, ILocalMessageApiService
    {
        public LocalMessageApiService(IWebWorker webWorker) : base(webWorker)
        {
        }

        public async Task<ResponseWrapper<List<LocalNotification>>> DownloadLocalNotifications(string memberId)
        {
            // Starts as Success, so the successful path only has to fill Result.
            ResponseWrapper<List<LocalNotification>> responseResult = new ResponseWrapper<List<LocalNotification>>(NetworkStatus.Success);
            // The AppSettings URL template gets the notification id as argument 0 and the member
            // id as argument 1.
            var url = string.Format(AppSettings.NotificationUrl, AppSettings.NotificationId, memberId);
            try
            {
                responseResult.Result =
                    await WebWorker.GetAsync<List<LocalNotification>>(url);
            }
            catch (System.Exception e)
            {
                responseResult = ExceptionResponse<List<LocalNotification>>(e, url);
            }

            return responseResult;
        }
    }
}
