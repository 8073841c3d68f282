using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.ProgramService.Dto;
using Xunit;

namespace Core.Programs.Tests
{
    public class MeasurementTests
    {
        [Fact]
        public void ValidatorsKeepTypedValuesInsideEachMeasureBoundsAndFormat()
        {
            var weight = new WeightValidator();
            Assert.Equal("180.5", weight.Validate("180,5", "180"));
            Assert.Equal("180", weight.Validate("1000", "180"));
            Assert.Equal("180", weight.Validate("180.55", "180"));
            Assert.Equal(string.Empty, weight.Validate("", "180"));

            var waist = new WaistValidator();
            Assert.Equal("34.5", waist.Validate("34.5", "34"));
            Assert.Equal("34", waist.Validate("100", "34"));
            Assert.Equal("34", waist.Validate("0.5", "34"));

            var bodyFat = new BodyFatValidator();
            Assert.Equal("100", bodyFat.Validate("100", "20"));
            Assert.Equal("20", bodyFat.Validate("100.1", "20"));

            Assert.Equal(new[] { "lbs", "in", "%" },
                new[] { MeasurementType.Weight, MeasurementType.Waist, MeasurementType.BodyFatPercentage }.Select(t => t.Unit()));
        }

        [Fact]
        public void MeasuringTwiceOnOneDayKeepsOnlyTheLatestValue()
        {
            using (var world = new ProgramWorld())
            {
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "181.5");
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "180");
                world.StatusManager.SaveMeasure(MeasurementType.Waist, "34");

                var measures = world.StatusManager.GetStatusDetails().UserMeasures;
                Assert.Equal(180m, measures.Single(m => m.MeasurementType == MeasurementType.Weight).MeasureValue);
                Assert.Equal(34m, measures.Single(m => m.MeasurementType == MeasurementType.Waist).MeasureValue);
            }
        }
    }
}
