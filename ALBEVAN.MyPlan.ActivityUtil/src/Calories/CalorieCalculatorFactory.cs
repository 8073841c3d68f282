using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix;

namespace ALBEVAN.MyPlan.ActivityUtil.Calories
{
    public static class CalorieCalculatorFactory
    {
        /// <summary>
        /// Preference order is assessment zones with heart-rate data, then bike data, then device
        /// zones. Returns null when none apply.
        /// </summary>
        public static ICalorieCalculator GetCalorieCalculator(Activity activity, ExerciseAssessment assessment = null)
        {
            IActivityDetail heartRateDetail = null;
            // Requires both a heart-rate channel and a heart-rate detail that has at least one
            // zone.
            bool hasHeartRateZones = activity.Channels.ContainsKey("heart-rate")
                && activity.Details.TryGetValue("heart-rate", out heartRateDetail)
                && ((HeartRateDetail) heartRateDetail).Zones.Count > 0;
            bool hasAssessmentZones = assessment?.Zones != null && assessment.Zones.Count > 0;
            bool hasBikeData = activity.Channels.ContainsKey("bike-data");

            if (hasHeartRateZones && hasAssessmentZones)
            {
                // we have HR data and member-assessed training zones to guide us, use those
                return new EValreRixCalorieCalculator(activity, assessment);
            }
            // Bike data is preferred over heart-rate zones when no assessment zones exist.
            if (hasBikeData)
            {
                // this is a bike power ride, so we should use that calculator
                return new BikePowerCalorieCalculator(activity);
            }
            if (hasHeartRateZones)
            {
                // fall back to training zone calculation method
                return new ALBEVANZonesCalorieCalculator(activity);
            }
            // if we're here, we can't calculate calories
            return null;
        }
    }
}
