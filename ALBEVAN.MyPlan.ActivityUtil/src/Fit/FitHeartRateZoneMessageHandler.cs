/*
 * Builds heart-rate zone bounds from FIT zone messages into the activity's heart-rate detail,
 * creating that detail on first use. Each message's high bpm closes its own zone and opens the
 * next zone one beat above it, so the zones fill in as messages arrive. The zone list keeps
 * creation order, and the session handler relies on that order when it hands out time in zone by
 * position.
 */
using System.Linq;
using System.Text;
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitHeartRateZoneMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var hrZoneMesg = new HrZoneMesg(rawMessage);

            HeartRateDetail heartRateDetail;
            if (activity.Details.ContainsKey("heart-rate"))
            {
                heartRateDetail = activity.Details["heart-rate"] as HeartRateDetail;
            }
            else
            {
                heartRateDetail = new HeartRateDetail();
                activity.Details["heart-rate"] = heartRateDetail;
            }

            string zoneName = Encoding.UTF8.GetString(hrZoneMesg.GetName(), 0, hrZoneMesg.GetName().Length);
            if (zoneName == "BZ1")
            {
                GetOrCreateZone(heartRateDetail.Zones, HeartRateZoneEnum.Zone1).LowHeartRate = hrZoneMesg.GetHighBpm().Value;
            }
            else
            {
                // The digit right after the first 'Z' picks the zone. For example, a name like
                // "Z3" with a high of 150 sets zone 3's high to 150 and zone 4's low to 151. Zone
                // 5 has no next zone to open.
                int zoneNum = int.Parse(zoneName.Substring(zoneName.IndexOf('Z') + 1, 1));
                GetOrCreateZone(heartRateDetail.Zones, (HeartRateZoneEnum)zoneNum).HighHeartRate = hrZoneMesg.GetHighBpm().Value;

                if (zoneNum < 5)
                {
                    GetOrCreateZone(heartRateDetail.Zones, (HeartRateZoneEnum)zoneNum+1).LowHeartRate = hrZoneMesg.GetHighBpm().Value + 1;
                }
            }
        }

        private HeartRateZone GetOrCreateZone(System.Collections.Generic.IList<HeartRateZone> zones, HeartRateZoneEnum zone)
        {
            var currentZone = zones.FirstOrDefault(z => z.Key == zone);
            if (currentZone == null)
            {
                currentZone = new HeartRateZone { Key = zone };
                zones.Add(currentZone);
            }

            return currentZone;
        }
    }
}
