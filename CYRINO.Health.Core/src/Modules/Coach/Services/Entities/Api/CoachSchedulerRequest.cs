/*
 * Request shape with tags, eventdata and dateRanges under fixed JSON names; it matches
 * AvailableSlotsRequest without the ids list.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.Net.Edge;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class CoachSchedulerRequest
    {
        [JsonProperty(PropertyName = "tags")]
        public List<string> Tags { get; set; }
        [JsonProperty(PropertyName = "eventdata")]
        public EventData EventData { get; set; }
        [JsonProperty(PropertyName = "dateRanges")]
        public List<DateRange> DateRanges { get; set; }
    }
}
