using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Video.Services
{
	/// <summary>
	/// DB Service for Video Content
	/// </summary>
	public interface IVideoDBService
	{
		/// <summary>
		/// Add or Update Video List
		/// </summary>
		/// <param name="videos"></param>
		void AddOrUpdateVideos(List<DBVideo> videos);

		/// <summary>
		/// Get Videos
		/// </summary>
		/// <returns></returns>
		List<DBVideo> GetVideos();

		/// <summary>
		/// Get Video Views history
		/// </summary>
		/// <param name="partyId"></param>
		/// <returns></returns>
		List<DBVideoHistory> GetHistoryVideos(int partyId);

		/// <summary>
		/// Video Exists
		/// </summary>
		/// <returns></returns>
		bool VideoExists();

		/// <summary>
		/// Get Video
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		DBVideo GetVideo(string id);

		/// <summary>
		/// Get Video History
		/// </summary>
		/// <param name="videoId"></param>
		/// <returns></returns>
		DBVideoHistory GetVideoHistory(int videoId);

		/// <summary>
		/// Watch Video
		/// </summary>
		/// <param name="id"></param>
		/// <param name="partyId"></param>
		/// <returns>watch duration count</returns>
		int WatchVideo(string id, int partyId);

		/// <summary>
		/// Update Video Rate
		/// </summary>
		/// <param name="videoId"></param>
		/// <param name="rating"></param>
		/// <param name="comment"></param>
		void UpdateVideoRate(int videoId, int rating, string comment);
	}
}
