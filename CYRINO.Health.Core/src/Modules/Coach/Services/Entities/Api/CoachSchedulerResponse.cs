/*
 * Paged response shape: "results" holds EdgeResult items and "page" holds EdgePage data, with the
 * JSON names set explicitly.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Entity.Net.Edge;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class CoachSchedulerResponse
    {
        [JsonProperty(PropertyName = "results")]
        public List<EdgeResult> Results { get; set; }
        [JsonProperty(PropertyName = "page")]
        public EdgePage Page { get; set; }
    }
}
