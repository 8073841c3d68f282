/*
 * Heart-rate sample; HeartRateDetail aggregates its BeatsPerMinute into min, average and max.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents
{
    public class HeartRateChannelEvent : Activity.Channel.Event
    {
        public int BeatsPerMinute { get; set; }
    }
}
