/*
 * Channel event that names a target heart-rate zone, written in JSON as the enum member's name
 * rather than its number.
 */
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents
{
    public class HeartRateZoneTargetChannelEvent : Activity.Channel.Event
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public HeartRateZoneEnum Zone { get; set; }
    }
}
