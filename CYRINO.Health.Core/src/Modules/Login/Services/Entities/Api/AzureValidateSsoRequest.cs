/*
 * Request body that checks an SSO session: the id is sent both at the top level and inside a
 * service message with a fixed xsi:type, and the constructor fills both from its one argument.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    public class AzureValidateSsoRequest
    {
        public AzureValidateSsoRequest(string ssoId)
        {
            SessionId = ssoId;
            ServiceMessage = new AzureVaidateSsoServiceMessage(ssoId);
        }

        [JsonProperty("com:SSOSessionID")]
        public string SessionId { get; set; }

        [JsonProperty("com:ServiceMessage")]
        public AzureVaidateSsoServiceMessage ServiceMessage { get; set; }
    }

    public class AzureVaidateSsoServiceMessage
    {
        public AzureVaidateSsoServiceMessage(string sso) => SessionId = sso;

        /// <summary>
        /// Getter only, so this value is always serialized and never read back from JSON.
        /// </summary>
        [JsonProperty("xsi:type")]
        public string Type => "par:SearchParty";

        [JsonProperty("com:SSOSessionID")]
        public string SessionId { get; set; }
    }
}
