/*
 * Describes one attendee of an event, with camelCase keys pinned by JsonProperty attributes.
 * Identity, name, status strings and role are carried as received. substituteFor and identities
 * have no attributes, so they bind by property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeAttendee
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "identity")]
        public EdgeIdentity Identity { get; set; }

        [JsonProperty(PropertyName = "name")]
        public EdgeName Name { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "showAs")]
        public string showAs { get; set; }

        [JsonProperty(PropertyName = "role")]
        public RoleType role { get; set; }

        /// <summary>
        /// Holds another attendee of this same type, so the nesting depth is whatever the payload
        /// sends.
        /// </summary>
        public EdgeAttendee substituteFor { get; set; }

        public List<EdgeIdentity> identities { get; set; }
    }
}
