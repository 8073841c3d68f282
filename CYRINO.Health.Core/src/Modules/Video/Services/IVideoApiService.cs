using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Video.Services.Entity.Net;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Video.Services
{
	/// <summary>
	/// Api Service for Video Content
	/// </summary>
	public interface IVideoApiService
	{
		/// <summary>
		/// Get Video Descriptions Async
		/// </summary>
		/// <returns></returns>
		Task<ResponseWrapper<Videos>> GetVideoDescriptions();
	}
}
