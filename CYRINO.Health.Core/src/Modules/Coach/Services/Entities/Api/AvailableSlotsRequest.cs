/*
 * JSON request shape carrying tag and id filters, event data and date ranges. JsonProperty fixes
 * the wire names, so renaming the properties does not change the JSON.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.Net.Edge;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class AvailableSlotsRequest
    {
        [JsonProperty(PropertyName = "tags")]
        public List<string> Tags { get; set; }
        [JsonProperty(PropertyName = "ids")]
        public List<string> Ids { get; set; }
        [JsonProperty(PropertyName = "eventdata")]
        public EventData EventData { get; set; }
        [JsonProperty(PropertyName = "dateRanges")]
        public List<DateRange> DateRanges { get; set; }
    }
}
