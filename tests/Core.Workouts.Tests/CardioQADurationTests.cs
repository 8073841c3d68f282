// The QA cardio duration switch that lets a heart-rate session pass its zones in minutes: the QA
// data manager spreads the set minutes evenly over a template's segments, and only while it is on.
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using Xunit;
using QA = CYRINO.Health.Core.QASettings;

namespace Core.Workouts.Tests
{
    /// <summary>
    /// QASettings is static, so the test sets both values and restores them around its assertions.
    /// </summary>
    public class CardioQADurationTests
    {
        [Fact]
        public void MockDuration_SpreadsTheMinutesOverTheSegments_OnlyWhileSwitchedOn()
        {
            using var data = new TrainingData();
            // Four segments of 600, 300, 600 and 300 seconds make 1800 in all, matching the
            // template Duration. They alternate between zone targets 1 and 3.
            var segments = new[] { 600, 300, 600, 300 }.Select((d, i) => new DBZoneWorkoutSegment
            {
                SegmentId = 900 + i, Id = 900 + i, ZoneWorkoutId = 9, ZoneWorkoutTemplateId = 9, Sequence = i + 1,
                TargetType = "zone", TargetValue = i % 2 == 0 ? 1 : 3, DurationType = "time", DurationValue = d
            }).ToList();
            data.Db.InsertZoneWorkout(new DBZoneWorkout
            {
                Id = 9, Name = "Intervals",
                Workouts = new List<DBZoneWorkoutTemplate> { new DBZoneWorkoutTemplate { Id = 9, ZoneWorkoutId = 9, Name = "Intervals", Duration = 1800, Segments = segments } }
            });
            // The mock manager reads templates from the TrainingData database filled just above.
            var manager = new WorkoutDataManagerMock(null, data.Db, data, null, null, null);
            try
            {
                QA.IsMockCardioDurationOn = true;
                // 2 minutes over four segments: 120 seconds divided by 4 gives 30 each.
                QA.CardioDuration = 2;
                Assert.Equal(new[] { 30, 30, 30, 30 }, manager.GetZoneWorkoutTemplate(9).Segments.Select(s => s.DurationValue));

                QA.IsMockCardioDurationOn = false;
                // With the switch off, the stored segment durations come back unchanged.
                Assert.Equal(new[] { 600, 300, 600, 300 }, manager.GetZoneWorkoutTemplate(9).Segments.Select(s => s.DurationValue));
            }
            finally
            {
                // Runs even when an assertion fails, putting the static switch back to off and the
                // duration to 2 for later tests.
                QA.IsMockCardioDurationOn = false;
                QA.CardioDuration = 2;
            }
        }
    }
}
