/*
 * Stores the video catalog and per-party viewing history in SQLite through the shared database
 * worker. The constructor creates both tables in one transaction before any other call can run.
 * AddOrUpdateVideos flags and timestamps a batch before writing it. WatchVideo adds a history row,
 * and UpdateVideoRate later uses that row's Id to attach a rating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;

namespace CYRINO.Health.Core.Modules.Video.Services
{
    public class VideoDBService : BaseDbService, IVideoDBService
    {
        public VideoDBService (IDbWorker dbWorker) : base (dbWorker)
        {
            Initialize ();
        }

        void Initialize ()
        {
            var tr = DbWorker.CreateTransaction ();
            tr.CreateTable<DBVideo> ();
            tr.CreateTable<DBVideoHistory> ();
            tr.Commit ();
        }

        #region IVideoDBService implementation

        public void AddOrUpdateVideos (List<DBVideo> videos)
        {
            foreach (var video in videos)
            {
                // Case-insensitive substring match on Category, so "New Releases" and also
                // "Renewal" set IsNew; a non-matching category leaves IsNew as it was, and a null
                // Category throws.
                if (video.Category.ToLower().IndexOf("new") != -1)
                {
                    video.IsNew = true;
                }
            }
            foreach (var video in videos)
            {
                // Each video is stamped with the UTC time of this write.
                video.UpdateDateTime = DateTime.UtcNow;
            }

            DbWorker.InsertOrReplaceAll (videos);
        }

        public List<DBVideo> GetVideos ()
        {
            // The Where predicate passes every row, so all videos come back sorted by Title.
            var videosFromDb = new List <DBVideo> (
                DbWorker.GetAllWithChildren<DBVideo> ().Where (x =>
                                                               {
                return true;
            }
                                                              ).OrderBy (x => x.Title)
            );

            return videosFromDb;
        }

        public List<DBVideoHistory> GetHistoryVideos (int partyId)
        {
            // All history rows are loaded with their videos and then filtered by party in memory,
            // newest SeenTime first.
            var videoHistoryFromDb = new List<DBVideoHistory> (
                DbWorker.GetAllWithChildren<DBVideoHistory> ().Where (
                    x => x.PartyId == partyId).OrderByDescending (t => t.SeenTime)
            );
            return videoHistoryFromDb;
        }

        public DBVideo GetVideo (string id)
        {
            var video = DbWorker.Find<DBVideo> (x => x.Id == id);
            return video;
        }

        public DBVideoHistory GetVideoHistory (int videoHistoryId)
        {
            var video = DbWorker.FindWithChildren<DBVideoHistory> (videoHistoryId);
            return video;
        }

        public int WatchVideo (string id, int partyId)
        {
            var globalVideo = GetVideo (id);

            DBVideoHistory videoHistory = new DBVideoHistory();
            videoHistory.VideoId = id;
            videoHistory.SeenTime = DateTime.SpecifyKind(System.DateTime.Now, DateTimeKind.Utc);
            videoHistory.PartyId = partyId;
            videoHistory.Video = globalVideo;
            // GetVideo returns null for an unknown id, and the history row is written either way.
            DbWorker.InsertOrReplaceWithChildren(videoHistory);

            // The insert sets Id through AutoIncrement; callers pass it to UpdateVideoRate or
            // GetVideoHistory.
            return videoHistory.Id;
        }

		public void UpdateVideoRate (int videoHistoryId, int rating, string comment)
		{

			var hv = DbWorker.FindWithChildren<DBVideoHistory> (videoHistoryId);
            // An unknown history Id is ignored without error.
            if (hv!=null)
            {
                hv.VideoRating = rating;
                hv.Comment = comment;
                DbWorker.Update(hv);
            }

        }

        public bool VideoExists()
        {
            return DbWorker.GetAll<DBVideo>().ToList().Any();
        }
        #endregion
    }
}
