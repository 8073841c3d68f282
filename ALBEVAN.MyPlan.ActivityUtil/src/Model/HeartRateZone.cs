/*
 * A heart-rate band and the time spent in it; Key serializes as its enum name rather than a
 * number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public class HeartRateZone
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public HeartRateZoneEnum Key;

        public int LowHeartRate;

        public int HighHeartRate;

        public float TimeInZone;
    }
}
