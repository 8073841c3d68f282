/*
 * Building blocks of search responses: date and time triples, facet counts, identities, instructor
 * records, names and paging information. EdgeIdentity also holds the known identity type names as
 * constants. EdgeInstructor leaves out null id, name and email when serialized but always writes
 * identity, even when it is null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    /// <summary>
    /// Date and time arrive as strings. Inside this class the name DateTime refers to the property,
    /// so System.DateTime would need full qualification here.
    /// </summary>
    public class EdgeDateTime
    {
        [JsonProperty(PropertyName = "date")]
        public string Date { get; set; }

        [JsonProperty(PropertyName = "dateTime")]
        public string DateTime { get; set; }

        [JsonProperty(PropertyName = "timezone")]
        public string Timezone { get; set; }
    }

    public class EdgeFacet
    {
        public string field { get; set; }
        public int missing { get; set; }
        public int total { get; set; }
        public int other { get; set; }
        public List<EdgeTerm> terms { get; set; }
    }

    public class EdgeIdentity
    {
        /// <summary>
        /// Known values for Type. Example: setting Type = EdgeIdentity.PartyId writes "partyId".
        /// </summary>
        public const string MemberId = "memberId";
        public const string BossId = "bossId";
        public const string MembershipId = "membershipId";
        public const string PartyId = "partyId";

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Type is left out when null, while Id is always written.
        /// </summary>
        [JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }
    }

    public class EdgeInstructor
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }
        public EdgeIdentity identity { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EdgeName name { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }
    }

    public class EdgeName
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string displayName { get; set; }
    }

    /// <summary>
    /// Values are stored as sent; nothing here derives numberOfPages from numberOfResults and
    /// pageSize.
    /// </summary>
    public class EdgePage
    {
        public int numberOfResults { get; set; }
        public int numberOfPages { get; set; }
        public int pageNumber { get; set; }
        public int pageSize { get; set; }
    }

}
