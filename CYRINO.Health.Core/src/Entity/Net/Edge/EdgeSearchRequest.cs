/*
 * Describes a location as a list of clubs, each with an id, a name, address parts and a latLng
 * string. EdgeResult.location is of this type.
 */
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeClub
    {
        public int id { get; set; }
        public string name { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postalCode { get; set; }
        /// <summary>
        /// Kept as one string; nothing here splits it into latitude and longitude.
        /// </summary>
        public string latLng { get; set; }
    }
    public class EdgeLocation
    {
        public List<EdgeClub> clubs { get; set; }
    }
}
