/*
 * Reads a security-access reply, where the text of com:Permission decides whether access is
 * granted.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    public class AzureValidateSsoResponse
    {
        [JsonProperty("c:CheckSecurityAccess")]
        public AzureCheckSecurityAccessResponse Response { get; set; }
    }

    public class AzureCheckSecurityAccessResponse
    {
        public AzureCheckSecurityAccessResponse()
        {
        }

        [JsonProperty("com:Permission")]
        public string Allowed { get; set; }

        public bool IsAllowed()
        {
            // Matches the word allowed in any letter case; Allowed must be set before this is
            // called.
            return Allowed.ToLower() == "allowed";
        }
    }
}
