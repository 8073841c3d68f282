/*
 * Lets QA force the coaching consultation check to pass: when the mock coaching switch is on it
 * returns a successful true result without calling the base class, otherwise it defers to the
 * normal data manager.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public class CoachSchedulerDataManagerMock : CoachSchedulerDataManager
    {
        public CoachSchedulerDataManagerMock(ICoachSchedulerApiService apiService, IMembershipService membershipService)
            : base(apiService, membershipService)
        {
        }

        public override async Task<SchedulerResponseWrapper<bool>> HasCompletedCoachingConsultationAsync(
            CancellationToken token = new CancellationToken())
        {
            if (CYRINO.Health.Core.QASettings.IsMockCoachingOn)
            {
                // The cancellation token is not observed on this path.
                return new SchedulerResponseWrapper<bool>
                {
                    Status = NetworkStatus.Success,
                    Result = true
                };
            }

            return await base.HasCompletedCoachingConsultationAsync(token);
        }
    }
}
