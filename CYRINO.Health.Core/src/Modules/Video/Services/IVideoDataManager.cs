using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Video.Services
{
	/// <summary>
	/// Data Manager interface for Video Content
	/// </summary>
	public interface IVideoDataManager
	{
		/// <summary>
		/// Get All Videos
		/// </summary>
		/// <returns></returns>
		Task<List<DBVideo>> GetAllVideosAsync();

		/// <summary>
		/// Get Video History
		/// </summary>
		/// <returns></returns>
		Task<List<DBVideoHistory>> GetVideoHistoryAsync();

		/// <summary>
		/// Get Filtered Videos
		/// </summary>
		/// <param name="filterOptions"></param>
		/// <returns></returns>
		Task<List<DBVideo>> GetFilteredVideosAsync(FilterOptions filterOptions);

		/// <summary>
		/// Get Video
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		Task<DBVideo> GetVideoAsync(string id);

		/// <summary>
		/// Get Video List By Id
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		Task<List<DBVideo>> GetVideoListByIdAsync(List<string> ids);

		/// <summary>
		/// Watch Video
		/// </summary>
		/// <param name="id"></param>
		/// <returns>watch duration count</returns>
		int WatchVideo(string id);
	}
}
