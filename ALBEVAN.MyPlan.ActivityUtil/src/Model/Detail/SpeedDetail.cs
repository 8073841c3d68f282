/*
 * Derives average speed and pace from the distance detail's mileage and the activity's
 * TimerSeconds.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class SpeedDetail : IActivityDetail
    {
        public const string KEY = "speed";
        public string Type { get { return KEY; } }

        public double AverageSpeedInMilesPerHour { get; private set; }
        public double AveragePaceInSecondsPerMile { get; private set; }
        public void CalculateFields(Activity activity)
        {
            // Reads DistanceInMiles as it stands, so it must already be current when this runs.
            var distanceDetail = activity.Details[DistanceDetail.KEY] as DistanceDetail;
            // Zero or absent distance leaves both values unchanged.
            if (distanceDetail != null && distanceDetail.DistanceInMiles > 0)
            {
                // For example, 3 miles over 1800 s gives 6 mph and a pace of 600 s per mile.
                AverageSpeedInMilesPerHour =  distanceDetail.DistanceInMiles / activity.TimerSeconds * 3600;
                AveragePaceInSecondsPerMile = activity.TimerSeconds / distanceDetail.DistanceInMiles;
            }
        }
    }
}
