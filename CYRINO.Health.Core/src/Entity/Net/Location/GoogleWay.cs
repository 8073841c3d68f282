/*
 * Minimal shape of a directions reply: a status plus routes, each a list of legs that carry only
 * their distance.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Location
{
    public class GoogleWay
    {
        public List<Route> routes { get; set; }

        public GoogleWayStatus status { get; set; }
    }

    public class Route
    {
        public List<Leg> legs { get; set; }
    }

    public class Leg
    {
        public Distance distance { get; set; }
    }

    public class Distance
    {
        public string text { get; set; }

        /// <summary>
        /// The JSON key "value" binds to this property, so Leg.distance.distance is the integer
        /// amount and text is the formatted one.
        /// </summary>
        [JsonProperty("value")]
        public int distance { get; set; }
    }
}
