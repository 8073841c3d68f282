/*
 * Network payload types: a list of video descriptions, and the tag set attached to each video,
 * where every tag carries a title and a slug; DBVideo keeps only the titles.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Video.Services.Entity.Net
{
    public class Videos
    {
        public List<VideoDescription> videos { get; set; }
    }

    public class VideoTag
    {
        public string title { get; set; }
        public string slug { get; set; }
    }

    public class VideoTags
    {
        public VideoTag skillLevel { get; set; }
        public VideoTag time { get; set; }
        public VideoTag category { get; set; }
        public VideoTag instructor { get; set; }
        public VideoTag highLevel { get; set; }
        public VideoTag equipment { get; set; }
    }
}
