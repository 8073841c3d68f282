/*
 * Holds the outcome of a login attempt: an overall status, the authorization details and the
 * wrapped member response.
 */
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Login.Models
{
    public class LoginResult
    {
        public LoginStatus Status { set; get; }
        public AuthorizationResult AuthorizationResult { get;set;}
        public ResponseWrapper<IMember> MemberResponse { set; get;}

        public LoginResult()
        {
            // A new result starts with Unknown authorization and Undefined network status, so
            // AuthorizationResult is non-null from construction.
            AuthorizationResult = new AuthorizationResult
            {
                AuthStatus = AuthorizationStatus.Unknown,
                NetStatus = NetworkStatus.Undefined
            };
        }
    }

    /// <summary>
    /// Groups the network and authorization statuses with the message, SSO id and party id of a
    /// login attempt.
    /// </summary>
    public class AuthorizationResult
    {
        public NetworkStatus NetStatus { set; get; }
        public AuthorizationStatus AuthStatus { get; set; }
        public string Message { get; set; }
        public string SsoId { get; set; }
        public int PartyId { get; set; }
    }
}
