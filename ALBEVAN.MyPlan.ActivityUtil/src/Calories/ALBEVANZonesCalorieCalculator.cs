/*
 * Estimates fat and carbohydrate calories from the time an activity spent in each heart-rate zone.
 * The constructor fixes, for five zones, a calorie rate and a fat/carb split. CalculateCalories
 * reads the zones of the activity's "heart-rate" detail, multiplies each rate by the minutes spent
 * in that zone, and splits the result by the percentages. It rounds only at the end.
 */
using System;
using System.Collections.Generic;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Calories
{
    public class ALBEVANZonesCalorieCalculator : ICalorieCalculator
    {
        /// <summary>
        /// Keyed by zone; each value holds the calories per minute and the fat and carb percentages
        /// for that zone.
        /// </summary>
        private readonly Dictionary<HeartRateZoneEnum, ZoneCaloricConstants> _zoneCaloricConstantsMap = new Dictionary<HeartRateZoneEnum, ZoneCaloricConstants>();
        private readonly Activity _activity;

        public ALBEVANZonesCalorieCalculator(Activity activity)
        {
            _activity = activity;
            _zoneCaloricConstantsMap.Add(HeartRateZoneEnum.Zone1, new ZoneCaloricConstants(9.2, 90, 10));
            _zoneCaloricConstantsMap.Add(HeartRateZoneEnum.Zone2, new ZoneCaloricConstants(11, 81, 19));
            _zoneCaloricConstantsMap.Add(HeartRateZoneEnum.Zone3, new ZoneCaloricConstants(13.5, 75, 25));
            _zoneCaloricConstantsMap.Add(HeartRateZoneEnum.Zone4, new ZoneCaloricConstants(15.2, 65, 35));
            _zoneCaloricConstantsMap.Add(HeartRateZoneEnum.Zone5, new ZoneCaloricConstants(16.6, 61, 39));
        }

        public CaloricDetail CalculateCalories()
        {
            double fatCalories = 0;
            double carbCalories = 0;

            // If the "heart-rate" entry is not a HeartRateDetail, the as-cast yields null and
            // reading Zones throws.
            foreach (var heartRateZone in (_activity.Details["heart-rate"] as HeartRateDetail).Zones)
            {
                var zoneKey = heartRateZone.Key;
                // TimeInZone is treated as seconds, so 900 becomes 15 minutes.
                float timeInZoneInMinutes = heartRateZone.TimeInZone / 60f;

                // A zone key outside the five mapped zones makes this Dictionary lookup throw
                // KeyNotFoundException.
                ZoneCaloricConstants zoneConstants = _zoneCaloricConstantsMap[zoneKey];

                // For example, 15 minutes in Zone3 adds 13.5 × 75/100 × 15 = 151.875 fat calories,
                // and the next line adds 13.5 × 25/100 × 15 = 50.625 carb calories.
                fatCalories += zoneConstants.Calories * zoneConstants.FatPercentage / 100 * timeInZoneInMinutes;
                carbCalories += zoneConstants.Calories * zoneConstants.CarbPercentage / 100 * timeInZoneInMinutes;
            }

            // Each field is rounded on its own with banker's rounding, so the total can differ
            // from the sum of the parts: 151.875 and 50.625 give 152 + 51, but the total 202.5
            // rounds to 202.
            return new CaloricDetail
            {
                FatCalories = (int) Math.Round(fatCalories),
                CarbCalories = (int) Math.Round(carbCalories),
                TotalCalories = (int) Math.Round(fatCalories + carbCalories)
            };
        }

        private class ZoneCaloricConstants
        {
            public double Calories { get; private set; }

            public double FatPercentage { get; private set; }

            public double CarbPercentage { get; private set; }

            public ZoneCaloricConstants(double calories, double fatPercentage, double carbPercentage)
            {
                // The split must total 100 within 0.01, or the calculator's own constructor throws
                // while building the map.
                if (Math.Abs(fatPercentage + carbPercentage - 100.0) >= 0.01)
                {
                    throw new Exception("Fat percentage and carb percentage must add up to 100");
                }

                Calories = calories;
                FatPercentage = fatPercentage;
                CarbPercentage = carbPercentage;
            }
        }
    }
}
