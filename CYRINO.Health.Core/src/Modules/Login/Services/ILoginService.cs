/*
 * Extends IMembershipService with a login returning LoginResult, an authorization returning
 * AuthorizationResult, and synchronous calls that discard the member or update it from the
 * database.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Login.Models;
using System.Threading.Tasks;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public interface ILoginService : IMembershipService
    {
        Task<LoginResult> LoginUserAsync(string username, string password, System.Threading.CancellationToken token);
        Task<AuthorizationResult> AuthorizeAsync(string username, string password);
        void DiscardMember();
        void UpdateUserFromDatabase();
    }
}
