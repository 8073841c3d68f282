/*
 * Shape of one video received from the network, which the DBVideo constructor maps into a stored
 * row.
 */
namespace CYRINO.Health.Core.Modules.Video.Services.Entity.Net
{
    public class VideoDescription
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public double length { get; set; }
        public string imagePath { get; set; }
        public string thumbnailPath { get; set; }
        public string iOS_streamURL { get; set; }
        public VideoTags tags { get; set; }

    }


}
