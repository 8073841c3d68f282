/*
 * Checks the calorie calculator factory's choice between three calculators, the numbers each one
 * gives, the bike detail's power and distance figures, and the speed and unit conversions. Each
 * test builds an activity through WithChannel and then adds details or more channels to that same
 * object, so later steps in a test see everything added before them.
 */
using System;
using System.Collections.Generic;
using ALBEVAN.MyPlan.ActivityUtil.Calculators;
using ALBEVAN.MyPlan.ActivityUtil.Calories;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix;
using Xunit;

namespace ActivityUtil.Tests
{
    public class CalculatorsTests
    {
        /// <summary>
        /// Builds an activity with a single channel stored under the given type key, copying the
        /// events into a new list; callers add further channels or details to the returned object.
        /// </summary>
        static Activity WithChannel(string type, params Activity.Channel.Event[] events)
        {
            var activity = new Activity();
            activity.Channels[type] = new Activity.Channel { Events = new List<Activity.Channel.Event>(events) };
            return activity;
        }

        [Fact]
        public void FactoryPicksEachCalculatorByItsRuleAndEachComputes()
        {
            // Heart rate with zones and an assessment: assessment zones, with the virtual zone above
            // them and silence capped at a minute: 10 s and 10 s at 6 cal/min and 50 % fat, then 60 s
            // at 8 cal/min with the fat of the zone's highest heart rate (40 %).
            var hr = WithChannel("heart-rate", new HeartRateChannelEvent { Offset = 10, BeatsPerMinute = 110 },
                new HeartRateChannelEvent { Offset = 20, BeatsPerMinute = 110 }, new HeartRateChannelEvent { Offset = 200, BeatsPerMinute = 130 });
            // The detail records 600 s in zone 3, which is what the zones-only step below turns
            // into its 135 calories.
            hr.Details["heart-rate"] = new HeartRateDetail { Zones = { new HeartRateZone { Key = HeartRateZoneEnum.Zone3, TimeInZone = 600 } } };
            var assessment = new ExerciseAssessment
            {
                Zones = new List<ZoneData> { new ZoneData
                {
                    // The zone spans 100–120 bpm and 5–7 cal/min, so 110 bpm sits midway and
                    // matches the 6 cal/min in the comment above; 130 bpm lies above the zone.
                    HeartRate = new ZoneDataRange { Min = 100, Max = 120 }, EstimatedCalories = new ZoneDataRange { Min = 5, Max = 7 },
                    Values = new[] { new ZoneDataPoint { HeartRate = 110, FatPercent = 50 }, new ZoneDataPoint { HeartRate = 120, FatPercent = 40 } }
                } }
            };
            // Given an assessment as well as the activity, the factory is expected to pick the
            // assessment calculator.
            ICalorieCalculator calculator = CalorieCalculatorFactory.GetCalorieCalculator(hr, assessment);
            Assert.IsType<EValreRixCalorieCalculator>(calculator);
            CaloricDetail calories = calculator.CalculateCalories();
            // Traced: 20 s at 6 cal/min gives 2 cal (1 fat), and 60 s at 8 cal/min gives 8 cal
            // (3.2 fat), so 10 in total; 4.2 fat shows as 4 and 5.8 carb as 6.
            Assert.Equal((4, 6, 10), (calories.FatCalories, calories.CarbCalories, calories.TotalCalories));

            // Heart-rate zones alone: fixed rates, 10 minutes in zone 3.
            calculator = CalorieCalculatorFactory.GetCalorieCalculator(hr);
            // Without an assessment, the same activity's heart-rate detail alone selects the zones
            // calculator.
            Assert.IsType<ALBEVANZonesCalorieCalculator>(calculator);
            calories = calculator.CalculateCalories();
            Assert.Equal((101, 34, 135), (calories.FatCalories, calories.CarbCalories, calories.TotalCalories));

            // Bike data wins over heart-rate zones: each gap at the later sample's power, so the
            // 1000 s up to the zero-power sample add nothing and 2600 s at 200 W give 520.
            hr.Channels["bike-data"] = new Activity.Channel { Events = { new BikeDataChannelEvent { Offset = 0, Power = 200 },
                new BikeDataChannelEvent { Offset = 1000, Power = 0 }, new BikeDataChannelEvent { Offset = 1800, Power = 200 }, new BikeDataChannelEvent { Offset = 3600, Power = 200 } } };
            // The heart-rate channel and detail are still present here, so this step checks that
            // the bike channel takes precedence.
            calculator = CalorieCalculatorFactory.GetCalorieCalculator(hr);
            Assert.IsType<BikePowerCalorieCalculator>(calculator);
            // 800 s plus 1800 s at 200 W makes 2600 s, and 200 × 2600 / 1000 = 520.
            Assert.Equal(520, calculator.CalculateCalories().TotalCalories);

            // An activity with only a location channel gives the factory no source, so it returns
            // null.
            Assert.Null(CalorieCalculatorFactory.GetCalorieCalculator(WithChannel("location")));
        }

        [Fact]
        public void BikeDataDetailTakesNormalizedPowerOverThirtySampleMovingAverages()
        {
            var events = new List<Activity.Channel.Event>();
            // 31 one-second samples: the first 30 at 100 W and the last at 400 W, all at 90 rpm
            // and 10 mph.
            for (uint i = 0; i < 31; i++)
            {
                events.Add(new BikeDataChannelEvent { Offset = i, Power = i < 30 ? 100 : 400, Cadence = 90, Speed = 10 });
            }
            Activity activity = WithChannel("bike-data", events.ToArray());
            activity.TimerSeconds = 3600;
            // A threshold of 100 makes the expected intensity NP / 100 and the expected score NP²
            // / 100 for this hour-long timer.
            var detail = new BikeDataDetail(activity) { ThresholdPower = 100 };
            detail.CalculateFields(activity);

            // Windows ending at samples 30 and 31 average 100 and (29 x 100 + 400) / 30 = 110.
            double normalized = Math.Pow((Math.Pow(100, 4) + Math.Pow(110, 4)) / 2, 0.25);
            Assert.Equal(normalized, detail.NormalizedPower.Value, 9);
            Assert.Equal(normalized / 100, detail.IntensityFactor.Value, 9);
            Assert.Equal(normalized * normalized / 100, detail.TrainingStressScore.Value, 9);
            // Each sample counts as one second at 10 mph: 31 × 10 × 1.466667 ft / 5280 ≈ 0.0861
            // miles.
            Assert.Equal(31 * 10 * 1.466667 / 5280, detail.Distance.Value, 9);
        }

        [Fact]
        public void BikeSpeedAndUnitConversionsKeepTheirRules()
        {
            // Speed from power is 0 at 0 W, levels off near 52.14 for very large power, and rises
            // with power.
            Assert.Equal(0, BikeCalculator.CalculateSpeed(0));
            Assert.Equal(52.14, BikeCalculator.CalculateSpeed(1e9), 3);
            Assert.True(BikeCalculator.CalculateSpeed(200) > BikeCalculator.CalculateSpeed(100));

            Assert.Equal(15, UnitConverter.MetersPerSecondToMilesPerHour(UnitConverter.MilesPerHourToMetersPerSecond(15)), 12);
            Assert.Equal(4.4704, UnitConverter.MilesPerHourToMetersPerSecond(10), 12);
            // The feet-per-second factor is rounded to 1.466667, so converting back only matches 1
            // to 5 digits, while the other round trips hold to 12.
            Assert.Equal(1.466667, UnitConverter.MilesPerHourToFeetPerSecond(1), 12);
            Assert.Equal(1, UnitConverter.FeetPerSecondToMilesPerHour(1.466667), 5);
            Assert.Equal(1, UnitConverter.FeetToMiles(5280), 12);
            Assert.Equal(1.60934, UnitConverter.MilesToKilometers(1), 12);
        }
    }
}
