using System;
using System.Linq;
using System.Text;
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    /// <summary>
    /// Builds power zone bounds into the shared "bike-data" detail. It also derives each zone's low
    /// bound from the zone before it.
    /// </summary>
    public class FitPowerZoneMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var powerZoneMesg = new PowerZoneMesg(rawMessage);

            // as best I can tell, when we read an E1, GetHighValue returns empty/null.
            // just ignore that data set
            var highValue = powerZoneMesg.GetHighValue();
            // A message without a high value is dropped before any detail is created.
            if (!highValue.HasValue)
            {
                return;
            }

            BikeDataDetail bikeDataDetail;
            if (activity.Details.ContainsKey("bike-data"))
            {
                bikeDataDetail = activity.Details["bike-data"] as BikeDataDetail;
            }
            else
            {
                bikeDataDetail = new BikeDataDetail(activity);
                activity.Details["bike-data"] = bikeDataDetail;
            }

            PowerZoneEnum zoneEnum;
            // Names are matched to PowerZoneEnum case-insensitively. A missing name, or any name
            // that does not match, is ignored.
            if (powerZoneMesg.GetName() == null || !Enum.TryParse(Encoding.UTF8.GetString(powerZoneMesg.GetName(), 0, powerZoneMesg.GetName().Length), true, out zoneEnum))
            {
                // we found some values for name that we couldn't parse (e.g. "Width", "Max")
                // i've noticed this for E planned workouts, where it seems to be timing info for the workout
                // as best i can tell, display purposes only, not something we need to track...
                return;
            }

            var zone = GetOrCreateZone(bikeDataDetail.PowerZones, zoneEnum);
            zone.HighValue = highValue.Value;
            // Low is the previous zone's high plus 1, so a Zone2 high of 200 gives Zone3 a low of
            // 201. If the previous zone has not been seen yet, FirstOrDefault yields the default
            // value instead, so zones must arrive in ascending order.
            zone.LowValue = (zoneEnum == PowerZoneEnum.Zone1)
                ? 0
                : bikeDataDetail.PowerZones
                        .Where(pz => pz.Key == (zoneEnum-1))
                        .Select(pz => pz.HighValue + 1)
                        .FirstOrDefault();
        }

        private PowerZone GetOrCreateZone(System.Collections.Generic.IList<PowerZone> zones, PowerZoneEnum zone)
        {
            var currentZone = zones.FirstOrDefault(z => z.Key == zone);
            if (currentZone == null)
            {
                currentZone = new PowerZone { Key = zone };
                zones.Add(currentZone);
            }
            return currentZone;
        }
    }
}
