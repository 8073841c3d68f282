/*
 * Bike sensor sample whose readings are all nullable, so a sample may omit any of them.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents
{
    public class BikeDataChannelEvent: Activity.Channel.Event
    {
        public double? Cadence { get; set; }
        public double? Power { get; set; }
        public double? Speed { get; set; }
    }
}
