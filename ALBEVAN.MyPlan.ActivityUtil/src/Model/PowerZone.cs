/*
 * A power band and the time spent in it; Key serializes as its enum name rather than a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public class PowerZone
    {
        [JsonConverter(typeof (StringEnumConverter))]
        public PowerZoneEnum Key;

        public int LowValue;

        public int HighValue;

        public float TimeInZone;
    }
}
