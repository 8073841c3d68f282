/*
 * Event payload whose three properties are written under lowercase JSON names, and each is left
 * out of the JSON entirely when it is null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EventData
    {
        [JsonProperty(PropertyName = "products", NullValueHandling = NullValueHandling.Ignore)]
        public List<EdgeProduct> Products { get; set; }

        [JsonProperty(PropertyName = "attendees", NullValueHandling = NullValueHandling.Ignore)]
        public List<EdgeAttendee> Attendees { get; set; }

        [JsonProperty(PropertyName = "registration", NullValueHandling = NullValueHandling.Ignore)]
        public EdgeRegistration Registration { get; set; }
    }
}
