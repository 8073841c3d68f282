/*
 * Estimates fat and carbohydrate calories by walking the activity's heart-rate channel event by
 * event and matching each bpm to a zone from an exercise assessment. The constructor adds two
 * synthesized zones: one from 40 bpm up to the lowest assessed zone, and one from the highest
 * assessed zone up to 220 bpm. Their calorie ranges are extrapolated along the line of the
 * neighbouring zone. For each event, the calories per second are interpolated within the zone and
 * multiplied by the offset gap since the previous event, capped at 60. The result is split by the
 * fat percent recorded for that exact bpm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix;

namespace ALBEVAN.MyPlan.ActivityUtil.Calories
{
    public class EValreRixCalorieCalculator : ICalorieCalculator
    {
        private readonly Activity _activity;
        private readonly List<ZoneData> _zones;

        public EValreRixCalorieCalculator(Activity activity, ExerciseAssessment assessment)
        {
            _activity = activity;
            // Union keeps the assessment zones first, so FindZone picks them over a synthesized
            // zone at a shared boundary bpm. Both helpers call First, which throws when the
            // assessment has no zones.
            _zones = assessment.Zones
                .Union(new[]
                {
                    GetZoneZero(assessment),
                    GetZoneSix(assessment)
                })
                .ToList();
        }

        public CaloricDetail CalculateCalories()
        {
            decimal totalFatCalories = 0;
            decimal totalCarbCalories = 0;
            uint lastOffset = 0;

            foreach (var heartRateEvent in _activity.Channels["heart-rate"].Events.Cast<HeartRateChannelEvent>())
            {
                // The first event's gap is measured from offset 0.
                uint frameDuration = heartRateEvent.Offset - lastOffset;
                // Updated even when no zone matches, so a skipped event's time is not added to the
                // next frame.
                lastOffset = heartRateEvent.Offset;

                // A bpm outside every zone, such as one below 40 or above 220 when the assessed
                // zones lie between them, adds nothing.
                var zone = FindZone(heartRateEvent.BeatsPerMinute);
                if (zone != null)
                {
                    decimal caloriesPerSecond = FindCaloriesPerSecond(heartRateEvent.BeatsPerMinute, zone);
                    // A bpm with no exact entry in the zone's Values gives 0, so the whole frame
                    // counts as carbohydrate.
                    decimal fatPercentage = FindFatPercentage(heartRateEvent.BeatsPerMinute, zone) / 100;

                    // disregard silence > 1 minute
                    if (frameDuration > 60)
                        frameDuration = 60;

                    // For example, in a 100–120 bpm zone with 6–10 calories per minute, 110 bpm
                    // gives 8 per minute, or 0.1333 per second. Over a 30-unit frame that is 4
                    // calories; with 40% fat, that is 1.6 fat and 2.4 carb.
                    decimal caloriesPerFrame = caloriesPerSecond * frameDuration;
                    totalFatCalories = totalFatCalories + (caloriesPerFrame * fatPercentage);
                    totalCarbCalories = totalCarbCalories + (caloriesPerFrame * (1 - fatPercentage));
                }
            }

            return new CaloricDetail
            {
                FatCalories = (int)Math.Round(totalFatCalories),
                CarbCalories = (int)Math.Round(totalCarbCalories),
                TotalCalories = (int)Math.Round(totalFatCalories + totalCarbCalories)
            };
        }

        private ZoneData FindZone(int bpm)
        {
            // Both ends are inclusive, and the first matching zone in _zones wins.
            return _zones.FirstOrDefault(z => bpm >= z.HeartRate.Min && bpm <= z.HeartRate.Max);
        }

        private static ZoneData GetZoneZero(ExerciseAssessment assessment)
        {
            // the lowest zone of the assessment serves as the base for the virtual zone below it
            var tier1Zone = assessment.Zones.OrderBy(z => z.HeartRate.Min).First();
            // Extends the lowest zone's line through (min bpm, min calories) and (max bpm, max
            // calories) down to 40 bpm. For example, 100–120 bpm with 6–10 calories gives slope
            // 0.2 and −6 at 40, which the floor below raises to 0.5.
            decimal calculatedMaxCalories = LinearExtrapolation(
                new Point<decimal>(tier1Zone.HeartRate.Min, tier1Zone.EstimatedCalories.Min),
                new Point<decimal>(tier1Zone.HeartRate.Max, tier1Zone.EstimatedCalories.Max),
                new decimal(40));
            return new ZoneData
            {
                HeartRate = new ZoneDataRange { Min = new decimal(40), Max = tier1Zone.HeartRate.Min },
                EstimatedCalories = new ZoneDataRange
                {
                    Min = (calculatedMaxCalories < new decimal(0.5) ? new decimal(0.5) : calculatedMaxCalories),
                    Max = tier1Zone.EstimatedCalories.Min
                },
                Values = FillVirtualFatValues(40, (int)tier1Zone.HeartRate.Min, tier1Zone.Values.OrderByDescending(v => v.FatPercent).First().FatPercent).ToArray()
            };
        }

        private static ZoneData GetZoneSix(ExerciseAssessment assessment)
        {
            // The top zone continues the highest zone's line up to 220 bpm without a floor, and
            // every bpm in it takes the fat percent of that zone's highest-bpm value.
            var maxZone = assessment.Zones.OrderByDescending(z => z.HeartRate.Max).First();
            return new ZoneData
            {
                HeartRate = new ZoneDataRange { Min = maxZone.HeartRate.Max, Max = new decimal(220) },
                EstimatedCalories = new ZoneDataRange
                {
                    Min = maxZone.EstimatedCalories.Max,
                    Max = LinearExtrapolation(
                        new Point<decimal>(maxZone.HeartRate.Min, maxZone.EstimatedCalories.Min),
                        new Point<decimal>(maxZone.HeartRate.Max, maxZone.EstimatedCalories.Max),
                        new decimal(220))
                },
                Values = FillVirtualFatValues((int)maxZone.HeartRate.Max, 220, maxZone.Values.OrderByDescending(v => v.HeartRate).First().FatPercent).ToArray()
            };
        }

        /// <summary>
        /// Yields one point per integer bpm with both ends inclusive, and nothing when bpmMin
        /// exceeds bpmMax.
        /// </summary>
        private static IEnumerable<ZoneDataPoint> FillVirtualFatValues(int bpmMin, int bpmMax, decimal fatPercent)
        {
            for (int i = bpmMin; i <= bpmMax; i++)
            {
                yield return new ZoneDataPoint { HeartRate = i, FatPercent = fatPercent };
            }
        }

        /// <summary>
        /// Fits the line through p1 and p2 and evaluates it at xPrime. Equal X values make the
        /// decimal division throw DivideByZeroException.
        /// </summary>
        private static decimal LinearExtrapolation(Point<decimal> p1, Point<decimal> p2, decimal xPrime)
        {
            decimal slope = (p2.Y - p1.Y) / (p2.X - p1.X);
            decimal b = p1.Y - (slope * p1.X);
            return (slope * xPrime) + b;
        }

        /// <summary>
        /// Places bpm linearly within the zone's bpm range and maps it onto the calorie range,
        /// which is per minute. A zone whose Min equals its Max divides by zero.
        /// </summary>
        private decimal FindCaloriesPerSecond(int bpm, ZoneData zone)
        {
            // find the ratio of the heart rate into the zone
            decimal heartRatio = ((decimal)bpm - zone.HeartRate.Min) / (zone.HeartRate.Max - zone.HeartRate.Min);

            decimal caloriesPerMinute = zone.EstimatedCalories.Min + ((zone.EstimatedCalories.Max - zone.EstimatedCalories.Min) * heartRatio);

            return caloriesPerMinute / 60;
        }

        private decimal FindFatPercentage(int bpm, ZoneData zone)
        {
            // Returns the fat percent for exactly this bpm, or the decimal default 0 when no point
            // matches.
            return zone.Values.Where(v => v.HeartRate == bpm)
                .Select(v => v.FatPercent).FirstOrDefault();
        }
    }
    /// <summary>
    /// Immutable coordinate pair, used here as the two points passed to LinearExtrapolation.
    /// </summary>
    public struct Point<T>
    {
        public readonly T X, Y;

        public Point(T x, T y)
        {
            X = x;
            Y = y;
        }
    }
}
