/*
 * Response body holding the results, facets and paging data, filled in by JSON deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
// ReSharper disable CollectionNeverUpdated.Global

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeReservation
    {
        public List<EdgeResult> results { get; set; }
        public List<EdgeFacet> facets { get; set; }
        public EdgePage page { get; set; }
    }
}
