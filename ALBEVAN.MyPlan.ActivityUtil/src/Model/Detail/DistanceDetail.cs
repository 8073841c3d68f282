/*
 * Computes an activity's distance in miles by summing haversine great-circle distances between
 * consecutive location events, taken in channel order.
 */
using System;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class DistanceDetail : IActivityDetail
    {
        public const string KEY = "distance";
        public string Type { get { return KEY; } }

        public double DistanceInMiles { get; set; }

        public void CalculateFields(Activity activity)
        {
            // Without a "location" channel, DistanceInMiles keeps whatever value it already had.
            if (activity.Channels.ContainsKey("location"))
            {
                // OfType skips any event in the channel that is not a LocationChannelEvent.
                var locationEvents = activity.Channels["location"].Events.OfType<LocationChannelEvent>().ToList();
                double distance = 0;
                LocationChannelEvent lastPoint = null;
                // Adds one leg per adjacent pair, so fewer than two points give 0; for example,
                // three points give legs 1→2 and 2→3.
                foreach (LocationChannelEvent p in locationEvents)
                {
                    if (lastPoint != null)
                    {
                        distance += HaversineDistance(lastPoint.Latitude, lastPoint.Longitude, p.Latitude, p.Longitude, DistanceUnit.Miles);
                    }
                    lastPoint = p;
                }
                DistanceInMiles = distance;
            }
        }


        enum DistanceUnit { Miles, Kilometers };

        /// <summary>
        /// Uses an earth radius of 3960 mi or 6371 km. For example, (0,0) to (0,1) gives c ≈
        /// 0.017453 rad and about 69.1 mi.
        /// </summary>
        private double HaversineDistance(double lat1, double long1, double lat2, double long2, DistanceUnit unit)
        {
            // Radius of earth = 6371 km or 3960 mi
            double radius = (unit == DistanceUnit.Miles) ? 3960 : 6371;
            // Convert degrees to radians
            double dLat = ConvertToRadians(lat2 - lat1);
            double dLon = ConvertToRadians(long2 - long1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(ConvertToRadians(lat1)) * Math.Cos(ConvertToRadians(lat2)) *
                    Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Math.Min caps the Asin argument at 1 so rounding in a near-antipodal pair cannot
            // produce NaN.
            var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));

            // distance = 2 x radius x arc sin(min(1,sqrt(a)))
            return radius * c;
        }

        private double ConvertToRadians(double angle)
        {
            return (Math.PI / 180) * angle;
        }
    }
}
