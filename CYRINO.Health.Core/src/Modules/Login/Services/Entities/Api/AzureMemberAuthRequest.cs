/*
 * Sign-in request body with sec:-prefixed names; both constructors set SessionType to Customer,
 * the two-argument one by chaining to the parameterless one before storing the credentials.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    public class AzureMemberAuthRequest
    {
        public AzureMemberAuthRequest() => SessionType = "Customer";

        public AzureMemberAuthRequest(string userName, string password) : this()
        {
            UserName = userName;
            Password = password;
        }

        [JsonProperty("sec:UserName")]
        public string UserName { get; set; }

        [JsonProperty("sec:Password")]
        public string Password { get; set; }

        [JsonProperty("sec:SessionType")]
        public string SessionType { get; set; }
    }
}
