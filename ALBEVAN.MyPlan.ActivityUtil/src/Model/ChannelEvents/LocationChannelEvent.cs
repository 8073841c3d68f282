/*
 * Location sample whose Latitude and Longitude in degrees feed DistanceDetail's sum, while
 * Distance, Altitude and Speed are optional.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents
{
    public class LocationChannelEvent : Activity.Channel.Event
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public float? Distance { get; set; }
        public float? Altitude { get; set; }
        public float? Speed { get; set; }
    }
}
