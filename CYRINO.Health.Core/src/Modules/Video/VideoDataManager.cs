/*
 * Serves the video catalog from the local database and refreshes it from the API when the cache is
 * empty or stale. GetAllVideosAsync is the only refresh path; the other lookups call it directly
 * or through DownloadVideosIfNeeded, which fires only when no videos are stored and ignores age.
 * History and watch records are keyed by the current member's PartyId, so CurrentMember must be
 * set before those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Video
{
    public class VideoDataManager : IVideoDataManager
    {
        private readonly IVideoDBService _videoDbService;
        private readonly IVideoApiService _videoApiService;
        private readonly IMembershipService _membershipService;
        /// <summary>
        /// The cache lifetime, one day, is compared against the whole days returned by IsExpired.
        /// </summary>
        private int _experationTimeInDays = 1;

        public VideoDataManager(IVideoApiService apiService, IVideoDBService dbService, IMembershipService membershipService)
        {
            _videoApiService = apiService;
            _videoDbService = dbService;
            _membershipService = membershipService;
        }

        public virtual async Task<List<DBVideo>> GetAllVideosAsync()
        {
            List<DBVideo> items = new List<DBVideo>();
            try
            {
                items = _videoDbService.GetVideos();
                // Any() is checked first so items[0] is safe, and only that first row's age
                // decides staleness for the whole list.
                if (items.Any() == false || IsExpired(items[0].UpdateDateTime))
                {
                    var response = await _videoApiService.GetVideoDescriptions().ConfigureAwait(false);
                    // On a failed status the cached list is returned even if it is expired.
                    if (response.Status == NetworkStatus.Success)
                    {
                        // Null entries in the response are dropped before conversion and storage.
                        items = response.Result.videos.Where(x => x != null).Select(x => new DBVideo(x)).ToList();
                        _videoDbService.AddOrUpdateVideos(items);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception, items holds whatever was last assigned: an empty list if the
                // database read failed, or the cached rows if the API call failed.
                Logger.Error(string.Format("VideoDataManager.GetAllVideos exception: {0}", ex.Message));
            }
            return items;
        }

        public async Task<List<DBVideoHistory>> GetVideoHistoryAsync()
        {
            await DownloadVideosIfNeeded();
            return _videoDbService.GetHistoryVideos(_membershipService.CurrentMember.PartyId);
        }

        public async Task<List<DBVideo>> GetFilteredVideosAsync(FilterOptions filterOptions)
        {
            List<DBVideo> filteredVideos = new List<DBVideo>();
            // A null filter returns an empty list without touching the database or the API.
            if (filterOptions != null)
            {
                var videos = await GetAllVideosAsync();
                filteredVideos = filterOptions.GetVideos(videos);
            }

            return filteredVideos;
        }

        public async Task<DBVideo> GetVideoAsync(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }
            DBVideo video = _videoDbService.GetVideo(id);
            // A missing or stale row triggers a full refresh, and the video is then looked up in
            // that list, so the result can still be null.
            if (video == null || IsExpired(video.UpdateDateTime))
            {
                video = (await GetAllVideosAsync()).FirstOrDefault(x => x.Id == id);
            }

            return video;
        }

        public async Task<List<DBVideo>> GetVideoListByIdAsync(List<string> ids)
        {
            List<DBVideo> videos = new List<DBVideo>();
            if (ids == null || ids.Any() == false)
            {
                return videos;
            }

            // This only fills an empty cache, so rows that exist but have expired are returned as
            // they are.
            await DownloadVideosIfNeeded();

            // Unknown ids are skipped, the output follows the order of ids, and a repeated id
            // yields a repeated entry.
            foreach (var id in ids)
            {
                var video = _videoDbService.GetVideo(id);
                if (video != null)
                {
                    videos.Add(video);
                }
            }

            return videos;
        }

        public int WatchVideo(string id)
        {
            return _videoDbService.WatchVideo(id, _membershipService.CurrentMember.PartyId);
        }

        private bool IsExpired(DateTime lastUpdated)
        {
            // For example, 23 hours since lastUpdated gives Days 0 and is not expired, while 25
            // hours gives Days 1 and is expired; the age is measured against DateTime.UtcNow.
            return (DateTime.UtcNow - lastUpdated).Days >= _experationTimeInDays;
        }

        private async Task DownloadVideosIfNeeded()
        {
            if (_videoDbService.VideoExists() == false)
            {
                await GetAllVideosAsync();
            }
        }
    }
}
