/*
 * JSON shapes for a plain username/password login call and its reply, which carries a status code,
 * a message, a session id, a party id and flags.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    public class AzureLoginRequest
    {
        public AzureLoginRequest()
        {
        }

        public AzureLoginRequest(string userId, string password):this()
        {
            UserId = userId;
            Password = password;
        }

        [JsonProperty("username")]
        public string UserId { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }

    public class AzureLoginResponse
    {
        /// <summary>
        /// Newtonsoft keeps these constructor values for fields missing from the reply, so an empty
        /// body reads as status 404 with this default message.
        /// </summary>
        public AzureLoginResponse()
        {
            status = 404;
            message = "Uknown error";
        }

		[JsonProperty("message")]
        public string message { get; set; }

	    [JsonProperty("status")]
        public int status { get; set; }
	    
	    [JsonProperty("username")]
        public string username { get; set; }

        [JsonProperty("ssoid")]
        public string ssoid { get; set; }

        [JsonProperty("extended")]
        public bool extended { get; set; }

	    /// <summary>
	    /// active and partyid arrive as strings, unlike extended, which is a bool.
	    /// </summary>
	    [JsonProperty("active")]
        public string active { get; set; }

	    [JsonProperty("partyid")]
        public string partyid { get; set; }
    }
}
