/*
 * Request body for the Edge service, serialized with Newtonsoft under the property names as
 * written. Location wraps a list of club ids, and DateRange pairs start and end values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeRequest
    {
        public List<string> tags { get; set; }

        /// <summary>
        /// Location is omitted from the JSON when null, whereas null tags and dateRanges are
        /// written out as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Location location { get; set; }
        public List<DateRange> dateRanges { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<EdgeInstructor> organizers { get; set; }
        public EventData eventData { get; set; }
    }

    public class EdgeRequestClub
    {
        public EdgeRequestClub() { }
        public EdgeRequestClub(int id)
        {
            this.id = id;
        }

        public int id { get; set; }
    }

    public class Location
    {
        public List<EdgeRequestClub> clubs { get; set; }
        public Location() { }
    }

    public class DateRange
    {
        public EdgeDateTime start { get; set; }
        public EdgeDateTime end { get; set; }
        public DateRange() { }
    }
}
