/*
 * JSON shape for a member's alternate id with com:-prefixed names; both constructors preset Type,
 * and the one-argument one also sets Id.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Api
{
    public class AzureMemberAlternateId
    {
        public AzureMemberAlternateId() => Type = "MMS Member";

        public AzureMemberAlternateId(string id) : this() => Id = id;

        [JsonProperty("com:ID")]
        public string Id { get; set; }

        [JsonProperty("com:Type")]
        public string Type { get; set; }
    }
}
