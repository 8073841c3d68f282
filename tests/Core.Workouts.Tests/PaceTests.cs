/*
 * Checks the manual run entry view model, whose speed and pace rows appear only while distance and
 * duration are both positive. Also checks the one-decimal output of the meters-to-miles converter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Converters;
using CYRINO.Health.Core.Modules.Workouts.ViewModels;
using Xunit;

namespace Core.Workouts.Tests
{
    public class PaceTests
    {
        [Fact]
        public async Task ManualRun_ShowsSpeedAndPace_OnlyWhileDistanceAndDurationArePositive()
        {
            var vm = new CardioWorkoutManualEntryViewModel(null);
            await vm.Initialize();
            // Returns null when the screen has no row of that type.
            string Shown(TaskRunManualEntryType type) => vm.Source.SingleOrDefault(i => i.Type == type)?.DisplayValue;

            vm.DistanceModel.DistanceMiles = 3.5f;
            // Distance alone does not enable saving.
            Assert.False(vm.IsSaveButtonEnabled);
            vm.DurationModel.Duration = TimeSpan.FromMinutes(31.5);
            // The derived rows are added one by one with an animation pause.
            for (var i = 0; i < 50 && vm.Source.Count < 5; i++) await Task.Delay(100);

            Assert.True(vm.IsSaveButtonEnabled);
            Assert.Equal("3.5 mi", vm.DistanceModel.DisplayValue);
            // 3.5 miles in 31.5 minutes: 3.5 / 0.525 h gives 6.67 mph, and 31.5 / 3.5 gives 9.00
            // minutes per mile.
            Assert.Equal("6.67 mph", Shown(TaskRunManualEntryType.AverageSpeed));
            Assert.Equal("9:00 min/mi", Shown(TaskRunManualEntryType.AveragePace));

            // Zero distance disables saving and removes the pace row.
            vm.DistanceModel.DistanceMiles = 0;
            Assert.False(vm.IsSaveButtonEnabled);
            Assert.Null(Shown(TaskRunManualEntryType.AveragePace));
        }

        [Fact]
        public void Meters_AreShownAsMilesWithOneDecimal()
        {
            var converter = new MetersToMilesConverter();
            // 5000 m divided by 1609.344 m per mile is about 3.107, shown as 3.1.
            Assert.Equal("3.1", converter.Convert(5000f, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
