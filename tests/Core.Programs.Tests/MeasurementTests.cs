/*
 * Tests measurement handling for programs. The validators accept or reject a typed value. The
 * status manager saves measures, keeps one value per type per day, and sends a measure again after
 * the server fails. Each stateful test builds a ProgramWorld and disposes it, and the fake
 * server's route for measurement paths decides what the background sync sees.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;
using Newtonsoft.Json;
using Xunit;

namespace Core.Programs.Tests
{
    public class MeasurementTests
    {
        [Fact]
        public void ValidatorsKeepTypedValuesInsideEachMeasureBoundsAndFormat()
        {
            var weight = new WeightValidator();
            // A comma decimal is read as a point.
            Assert.Equal("180.5", weight.Validate("180,5", "180"));
            // Validate takes the typed text and the previous value, and returns the previous value
            // when it rejects the typed one: 1000 is out of range.
            Assert.Equal("180", weight.Validate("1000", "180"));
            // Two decimals are rejected, while one decimal is accepted.
            Assert.Equal("180", weight.Validate("180.55", "180"));
            // Empty input gives an empty result, not the previous value.
            Assert.Equal(string.Empty, weight.Validate("", "180"));

            var waist = new WaistValidator();
            Assert.Equal("34.5", waist.Validate("34.5", "34"));
            Assert.Equal("34", waist.Validate("100", "34"));
            // 0.5 is below the waist range, so the result falls back to 34.
            Assert.Equal("34", waist.Validate("0.5", "34"));

            var bodyFat = new BodyFatValidator();
            Assert.Equal("100", bodyFat.Validate("100", "20"));
            // Body fat accepts exactly 100 but not 100.1.
            Assert.Equal("20", bodyFat.Validate("100.1", "20"));

            Assert.Equal(new[] { "lbs", "in", "%" },
                new[] { MeasurementType.Weight, MeasurementType.Waist, MeasurementType.BodyFatPercentage }.Select(t => t.Unit()));
        }

        [Fact]
        public void MeasuringTwiceOnOneDayKeepsOnlyTheLatestValue()
        {
            using (var world = new ProgramWorld())
            {
                // With two weights on one day, the later 180 replaces 181.5; the waist is kept
                // separately.
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "181.5");
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "180");
                world.StatusManager.SaveMeasure(MeasurementType.Waist, "34");

                var measures = world.StatusManager.GetStatusDetails().UserMeasures;
                Assert.Equal(180m, measures.Single(m => m.MeasurementType == MeasurementType.Weight).MeasureValue);
                Assert.Equal(34m, measures.Single(m => m.MeasurementType == MeasurementType.Waist).MeasureValue);
            }
        }

        [Fact]
        public async Task AMeasurementTheServerFailsOnceIsSentAgain()
        {
            using (var world = new ProgramWorld())
            {
                var failures = 1;
                // failures-- > 0 is true only on the first call, which throws inside the server's
                // handler so that request fails. Every later call returns a saved weight.
                world.Server.Routes["/measurement/"] = () => failures-- > 0 ? throw new HttpRequestException("offline")
                    : JsonConvert.SerializeObject(new UserMeasure { UserMeasureId = Guid.NewGuid(), MeasurementType = MeasurementType.Weight, MeasureValue = 180, MeasureDate = DateTime.UtcNow, Active = true });
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "180");

                // Gives the background sync three seconds to send the measure again.
                await Task.Delay(3000);

                // No measure of this status is left unsynced, so the second attempt went through.
                Assert.Empty(world.Db.GetNotSyncUserMeasures(world.Status.UserProgramStatusId));
            }
        }

        [Fact]
        public async Task AMeasurementTaskPrefillsTheLatestValueOfEachType()
        {
            using (var world = new ProgramWorld())
            {
                // A weight of 190 dated a week back is saved before today's 180.
                world.Status.UserMeasures.Add(new UserMeasure { UserMeasureId = Guid.NewGuid(), MeasurementType = MeasurementType.Weight, MeasureValue = 190, MeasureDate = DateTime.UtcNow.AddDays(-7), Active = true });
                world.Db.SaveProgramStatus(world.Status);
                world.StatusManager.SaveMeasure(MeasurementType.Weight, "180");

                // The fakes answer the web opener and reachability with default values.
                var task = new DailyTaskMeasurementViewModel(world.Manager, Fake.Of<IWebOpener>(), Fake.Of<IReachability>());
                task.Prepare(new DailyTaskNavigationParameter { UserProgramStatusId = world.Status.UserProgramStatusId });
                await task.Initialize();
                // The task keeps one entry per measurement type, the latest one: 180, not 190.
                Assert.Equal(180m, task.GetLastEachTypeMeasures().Single().MeasureValue);
            }
        }
    }
}
