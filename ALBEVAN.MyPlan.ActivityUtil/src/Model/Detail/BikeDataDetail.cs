/*
 * Summarizes the bike-data channel: cadence, power and speed extremes and averages, a distance
 * and, when there are enough power readings, normalized power. Intensity factor and training
 * stress score also need ThresholdPower. CalculateFields never sets ThresholdPower, so the caller
 * must supply it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Calculators;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;

namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class BikeDataDetail : ActivityDetail<BikeDataChannelEvent>
    {
        public const string KEY = "bike-data";

        public double? MinCadence { get; set; }

        public double? AvgCadence { get; set; }
        
        public double? MaxCadence { get; set; }
        
        public double? MinPower { get; set; }
        
        public double? AvgPower { get; set; }
        
        public double? MaxPower { get; set; }

        public double? ThresholdPower { get; set; }

        public double? MaxSpeed { get; set; }

        public double? AvgSpeed { get; set; }

        public double? Distance { get; set; }

        public IList<PowerZone> PowerZones { get; set; }

        public double? NormalizedPower { get; set; }

        public double? IntensityFactor { get; set; }

        public double? TrainingStressScore { get; set; }

        public BikeDataDetail(Activity activity)
            : base(activity, Activity.ChannelType.BikeData)
        {
            PowerZones = new List<PowerZone>();
        }

        public override void CalculateFields(Activity activity)
        {
            var events = GetDistinctEventsList();
            // With no events, every field keeps its previous value. Zero readings are left out of
            // each minimum and average, but each maximum covers all events.
            if (events.Any())
            {
                /* Cadence */
                MinCadence = events.Where(e => e.Cadence > 0).Min(e => e.Cadence);
                AvgCadence = events.Where(e => e.Cadence > 0).Average(e => e.Cadence);
                MaxCadence = events.Max(e => e.Cadence);

                /* Power */
                MinPower = events.Where(e => e.Power > 0).Min(e => e.Power);
                AvgPower = events.Where(e => e.Power > 0).Average(e => e.Power);
                MaxPower = events.Max(e => e.Power);

                /* Speed */
                AvgSpeed = events.Where(e => e.Speed > 0).Average(e => e.Speed);
                // The distance below converts each event's speed to feet per second and sums those
                // figures, counting each distinct event as one second of travel, then converts the
                // total from feet to miles.
                MaxSpeed = events.Max(e => e.Speed);

                /* Distance */
                Distance = UnitConverter.FeetToMiles(
                    events.Where(e => e.Speed.HasValue)
                          .Sum(e => UnitConverter.MilesPerHourToFeetPerSecond(e.Speed.Value)));

                var powers = events.Where(bd => bd.Power.HasValue).Select(bd => bd.Power.Value).ToList();
                // Needs at least 30 power readings, otherwise NormalizedPower is left unchanged.
                // The first 29 moving-average values are skipped and the rest are raised to the
                // fourth power, averaged and put through a fourth root. A steady 200 throughout
                // gives 200.
                if (powers.Count >= 30)
                {
                    NormalizedPower = Math.Pow(powers.MovingAverage(30).Skip(29).Select(avg => Math.Pow(avg, 4)).Average(), 0.25);
                }

                // Example: TimerSeconds 3600, NormalizedPower 200 and ThresholdPower 250 give
                // IntensityFactor 0.8. sessionsCompleted is 3600 × 200 × 0.8 / (250 × 3600) =
                // 0.64, so TrainingStressScore is 64.
                if (NormalizedPower != null && ThresholdPower != null)
                {
                    IntensityFactor = NormalizedPower / ThresholdPower;

                    var sessionsCompleted = (activity.TimerSeconds * NormalizedPower * IntensityFactor)
                                            / (ThresholdPower * 3600);
                    TrainingStressScore = sessionsCompleted * 100;
                }
            }
        }
    }
}
