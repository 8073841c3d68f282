/*
 * Fetches the fitness video list from the mobile API and returns it in a ResponseWrapper. The
 * wrapper starts out as Success, so callers get the parsed Videos when the GET completes. If the
 * GET throws, they get whatever ExceptionResponse builds from the exception and the URL instead.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Video.Services.Entity.Net;
using System.Threading;

namespace CYRINO.Health.Core.Modules.Video.Services
{
    public class VideoApiService : BaseApiService, IVideoApiService
    {
        #region Urls

        private static string VideoUrl => $"{AppSettings.MobileAzureApiUrl}/ltfvideo/v1/fitness";

        #endregion

        public VideoApiService(IWebWorker webWorker) : base(webWorker)
        {
        }
        
        public async Task<ResponseWrapper<Videos>> GetVideoDescriptions()
        {
            ResponseWrapper<Videos> responseResult = new ResponseWrapper<Videos>(NetworkStatus.Success);

            try
            {
                // CancellationToken.None means this request cannot be cancelled by a caller. Only
                // a throw from GetAsync replaces the Success wrapper.
                responseResult.Result = await WebWorker.GetAsync<Videos>(VideoUrl, 30000, CancellationToken.None).ConfigureAwait(false);
            }
            catch (System.Exception e)
            {
                responseResult = ExceptionResponse<Videos>(e, VideoUrl, false);
            }

            return responseResult;
        }
    }
}
