/*
 * Replaces the zone workout template lookup for QA runs. When the QA cardio duration switch is on,
 * the template is read straight from the database service and one total duration is split evenly
 * across its segments. Otherwise the call goes to the base data manager.
 */
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts
{
    using Extensions;

    public class WorkoutDataManagerMock : WorkoutDataManager
    {
        public WorkoutDataManagerMock(IWorkoutApiService apiService, IWorkoutDbService dbService, IMembershipService membershipService,
            IMvxMessenger messenger, ISettingsService settings, WorkoutService workoutService)
            : base(apiService, dbService, membershipService, messenger, settings, workoutService)
        {
        }

        public override DBZoneWorkoutTemplate GetZoneWorkoutTemplate(int templateId)
        {
            if(CYRINO.Health.Core.QASettings.IsMockCardioDurationOn)
            {
                var template = _dbService.GetZoneWorkoutTemplate(templateId);
                // Integer division: a CardioDuration of 10 with 4 segments gives 10 * 60 / 4 = 150
                // for each segment. A template with no segments throws DivideByZeroException.
                var segmentDuration = CYRINO.Health.Core.QASettings.CardioDuration * 60/template.Segments.Count;
                foreach (var templateSegment in template.Segments)
                {
                    templateSegment.DurationValue = segmentDuration;
                }

                return template;
            }
            return base.GetZoneWorkoutTemplate(templateId);
        }
    }
}
