/*
 * Declares the login API: signing in with a username and password, and reading the coaching status
 * and member profile by ssoid, the profile also needing a profile token. Every call requires a
 * cancellation token.
 */
using CYRINO.Health.Core.Entity.Net;

using System.Threading.Tasks;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILoginApiService
    {
        Task<ResponseWrapper<LoginResponse>> LoginAsync(string username, string password, System.Threading.CancellationToken token);
        Task<ResponseWrapper<CoachingStatus>> GetCoachingStatusInfo(string ssoid, System.Threading.CancellationToken token);
        Task<ResponseWrapper<Member>> GetMemberProfile(string ssoid, string profileToken, System.Threading.CancellationToken token);
    }
}
