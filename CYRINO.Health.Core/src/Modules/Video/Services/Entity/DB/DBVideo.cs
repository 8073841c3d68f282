/*
 * Stores one video as a SQLite row keyed by Id, with local flags for new and favorite status. The
 * second constructor maps a VideoDescription from the network and flattens each tag into its title
 * text.
 */
using System;
using CYRINO.Health.Core.Modules.Video.Services.Entity.Net;
using SQLite;

namespace CYRINO.Health.Core.Modules.Video.Services.Entity.DB
{
    public class DBVideo
    {
		[PrimaryKey]
		public string Id { get; set; }

		public string Title { get; set; }
		public string Description { get; set; }
		public double LengthInSec { get; set; }	
		public string ImagePath { get; set; }
		public string ThumbnailPath { get; set; }
		public string IosStreamURL { get; set; }
		public SkillLevel SkillLevel { get; set; }
		public string Category { get; set; }
		public string Instructor { get; set; }
		public string HighLevel { get; set; }
		public string Equipment { get; set; }
		public string Time { get; set; }
		private DateTime _updateDateTime;
		public DateTime UpdateDateTime {
			get {
				return _updateDateTime;
			}
			set {
				_updateDateTime = value;
			}
		}
		public bool IsNew { get; set; }

		public bool IsFavorite { get; set; }

		public DateTime DateFavorited { get; set; }

        /// <summary>
        /// The parameterless constructor lets sqlite-net create instances when it reads rows.
        /// </summary>
        public DBVideo()
        {
        }

        /// <summary>
        /// Requires video.tags to be non-null; each missing tag becomes an empty string.
        /// </summary>
        public DBVideo( VideoDescription video )
		{
            Id = video.id;
            Title = video.title;
            Description = video.description;
            // Double division keeps the fraction, so a length of 90500 becomes 90.5.
            LengthInSec = video.length / 1000;
            ImagePath = video.imagePath;
            ThumbnailPath = video.thumbnailPath;
            IosStreamURL = video.iOS_streamURL;
            var vl = video.tags.skillLevel != null ?  video.tags.skillLevel.title: "";
            SkillLevel auxEnum = SkillLevel.None;
            // Enum.TryParse is case-sensitive here and also accepts numeric text; on an empty or
            // unmatched title, SkillLevel keeps its default value.
            bool parseOK = Enum.TryParse(vl, out auxEnum);
            if (parseOK)
            {
                SkillLevel = auxEnum;
            }

            Category = video.tags.category != null ? video.tags.category.title : "";
            Instructor = video.tags.instructor != null ? video.tags.instructor.title : "";
            HighLevel = video.tags.highLevel != null ? video.tags.highLevel.title : "";
            Equipment = video.tags.equipment != null ? video.tags.equipment.title : "";
            Time = video.tags.time != null ? video.tags.time.title : "";
        }

    }
}
