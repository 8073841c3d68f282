/*
 * Summarises an activity's heart rate: the anaerobic threshold comes from the configured zones,
 * and min, average and max come from the "heart-rate" channel's samples.
 */
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class HeartRateDetail : IActivityDetail
    {
        public const string KEY = "heart-rate";
        public string Type { get { return KEY; } }

        public int? MinHeartRate { get; set; }
        public float? AvgHeartRate { get; set; }
        public int? MaxHeartRate { get; set; }
        public int? AnaerobicThreshold { get; set; }

        public IList<HeartRateZone> Zones { get; set; }

        /// <summary>
        /// Zones starts out empty, so CalculateFields can search it without first finding it null.
        /// </summary>
        public HeartRateDetail()
        {
            Zones = new List<HeartRateZone>();
        }

        public void CalculateFields(Activity activity)
        {
            // Takes Zone3's HighHeartRate, or null when no Zone3 entry exists.
            AnaerobicThreshold = Zones.FirstOrDefault(z => z.Key == HeartRateZoneEnum.Zone3)?.HighHeartRate;
            // KEY doubles as the channel name, so detail and channel share "heart-rate".
            if (activity.Channels.ContainsKey(KEY))
            {
                var heartRateEvents = activity.Channels[KEY].Events.OfType<HeartRateChannelEvent>().ToList();
                // Skipped when there are no samples because Min and Max throw on an empty
                // sequence, leaving the earlier values in place.
                if (heartRateEvents.Count > 0)
                {
                    MinHeartRate = heartRateEvents.Min(hr => hr.BeatsPerMinute);
                    // The average is truncated to an integer before it is stored; for example, 120
                    // and 121 give 120.5, which is stored as 120.
                    AvgHeartRate = (int) heartRateEvents.Average(hr => hr.BeatsPerMinute);
                    MaxHeartRate = heartRateEvents.Max(hr => hr.BeatsPerMinute);
                }
            }
        }
    }
}
