/*
 sample response
 {
    "com:RequestStatusCode": "200",
    "sec:SessionResponse": {
        "com:RequestStatus": 0,
        "sec:SSOSessionID": "00000000-0000-0000-0000-000000000000"
    }
}
*/

using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    /// <summary>
    /// Inner session block of the sign-in reply; its names carry the sec: and com: prefixes seen in
    /// the sample above.
    /// </summary>
    public class AzureSessionResponse
    {
        public AzureSessionResponse()
        {
        }

        [JsonProperty("sec:SSOSessionID")]
        public string SSOSessionID { get; set; }

        /// <summary>
        /// Numeric status inside the session block; the outer com:RequestStatusCode of the reply
        /// has no property here and is not read.
        /// </summary>
        [JsonProperty("com:RequestStatus")]
        public int RequestStatus { get; set; }
    }

    public class AzureMemberAuthResponse
    {
        /// <summary>
        /// Starts with an empty session object, so SessionResponse is not null when the reply omits
        /// the sec:SessionResponse block.
        /// </summary>
        public AzureMemberAuthResponse() => SessionResponse = new AzureSessionResponse();

        [JsonProperty("sec:SessionResponse")]
        public AzureSessionResponse SessionResponse { get; set; }
    }
}
