/*
 * Derives five heart-rate zones from a single number: an anaerobic threshold, a maximum heart
 * rate, or a maximum estimated from age. Each entry point multiplies its input by six fixed ratios
 * and floors the products into six thresholds. ThresholdsToZoneModels then turns each pair of
 * neighbouring thresholds into one zone range and returns the zones highest first.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities
{
    public class HeartRateZoneCalculation
    {
        /// <summary>
        /// Six ratios give six cut points and therefore five zones, so each list must keep exactly
        /// six entries.
        /// </summary>
        private static List<double> atZoneRanges = new List<double> { 0.6, 0.7, 0.9, 1, 1.1, 1.2 };
        private static List<double> maxZoneRanges = new List<double> { 0.5, 0.6, 0.7, 0.8, 0.9, 1 };

        public static List<ZoneModel> FromAT(int anaerobicThreshold)
        {
            List<int> thresholds = atZoneRanges
                .Select(r => (int)Math.Floor(anaerobicThreshold * (decimal)r))
                .ToList();

            return ThresholdsToZoneModels(thresholds);
        }

        private static List<ZoneModel> ThresholdsToZoneModels(List<int> thresholds)
        {
            List<ZoneModel> zoneModels = new List<ZoneModel>();

            // Walks down from the top threshold. FromMax(200) gives thresholds 100, 120, 140, 160,
            // 180 and 200, which become bottoms 180, 160, 140, 120 and 100; each top is one below
            // the next threshold, except in the Fifth zone.
            for (int i = thresholds.Count - 1; i > 0; i--)
            {
                ZoneModel zoneModel = new ZoneModel
                {
                    Bottom = thresholds[i - 1],
                    Type = (ZoneType)i,
                    Name = ((ZoneType)i).GetName()
                };

                // make ranges not overlapping
                zoneModel.Top = zoneModel.Type == ZoneType.Fifth ? thresholds[i] : thresholds[i] - 1;

                zoneModels.Add(zoneModel);
            }

            return zoneModels;
        }

        public static List<ZoneModel> FromMax(int maxHeartRate)
        {
            List<int> thresholds = maxZoneRanges
                .Select(r => (int)Math.Floor(maxHeartRate * (decimal)r))
                .ToList();

            return ThresholdsToZoneModels(thresholds);
        }

        public static List<ZoneModel> FromExperience(int age, WorkoutFrequencyType workoutFrequencyType)
        {
            int maxHeartRate = 0;

            switch (workoutFrequencyType)
            {
                case WorkoutFrequencyType.Beginner:
                    // For example, age 30 gives a maximum of 180 here, 190 for TwoThreeTimes and
                    // 200 for ThreePlusTimes, before FromMax applies the ratios.
                    maxHeartRate = 220 - age - 10;
                    break;
                case WorkoutFrequencyType.TwoThreeTimes:
                    maxHeartRate = 220 - age;
                    break;
                case WorkoutFrequencyType.ThreePlusTimes:
                    maxHeartRate = 220 - age + 10;
                    break;
                default:
                    // Any other frequency value throws instead of falling back to a default
                    // maximum.
                    throw new NotSupportedException($"{nameof(WorkoutFrequencyType)} value of {workoutFrequencyType.ToString()} is not supported.");
            }

            return FromMax(maxHeartRate);
        }
    }
}
