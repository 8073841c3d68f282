/*
 * Checks HeartRateZoneCalculation's two entry points, one from age and training frequency and one
 * from an anaerobic threshold, by printing each zone as type, bottom and top in list order,
 * highest zone first.
 */
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;
using Xunit;

namespace Core.Workouts.Tests
{
    public class ZoneProfileTests
    {
        /// <summary>
        /// Joins zones as type:bottom-top in list order, so order is asserted too. Each zone ends
        /// one below the next one's bottom, for example 107 then 108.
        /// </summary>
        static string Ranges(System.Collections.Generic.List<CYRINO.Health.Core.Modules.Workouts.Models.LTConnect.ZoneModel> zones) =>
            string.Join(" ", zones.Select(z => $"{(int)z.Type}:{z.Bottom}-{z.Top}"));

        [Fact]
        public void Zones_ByAgeAndByAnaerobicThreshold_AreFiveRisingRangesTopZoneFirst()
        {
            // Age 40 training two or three times a week: max 180, zones at 50..100 % of it.
            Assert.Equal("5:162-180 4:144-161 3:126-143 2:108-125 1:90-107",
                Ranges(HeartRateZoneCalculation.FromExperience(40, WorkoutFrequencyType.TwoThreeTimes)));
            // Frequency moves the maximum: at age 40 the top of zone 5 is 170, 180 or 190 for
            // beginner, two to three times and more than three times a week.
            Assert.Equal(190, HeartRateZoneCalculation.FromExperience(40, WorkoutFrequencyType.ThreePlusTimes).First().Top);
            Assert.Equal(170, HeartRateZoneCalculation.FromExperience(40, WorkoutFrequencyType.Beginner).First().Top);

            // AT 170: zones at 60..120 % of the threshold.
            Assert.Equal("5:187-204 4:170-186 3:153-169 2:119-152 1:102-118",
                Ranges(HeartRateZoneCalculation.FromAT(170)));
        }
    }
}
