/*
 * Receives a Google Distance Matrix reply: address arrays, one row per origin with one element per
 * destination, and statuses at both the top and element level. IsSucceed and DestinationDistances
 * read only the first row, so they describe a single origin.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Location
{
    public class GoogleDistanceMatrixDto
    {
        [JsonProperty("destination_addresses")]
        public string[] DestinationAddresses { get; set; }

        [JsonProperty("origin_addresses")]
        public string[] OriginAddresses { get; set; }

        [JsonProperty("rows")]
        public RowData[] Rows { get; set; }

        [JsonProperty("status")]
        public GoogleWayStatus Status { get; set; }

        [JsonIgnore]
        public bool IsSucceed => (Status == GoogleWayStatus.OK)
                                 && (Rows?.FirstOrDefault()?.Elements?.All(dest => dest.Status == GoogleWayStatus.OK)).GetValueOrDefault();

        [JsonIgnore]
        public IEnumerable<int> DestinationDistances => Rows[0]?.Elements?.Select(dest => dest.Distance.Value);

        public class RowData
        {
            [JsonProperty("elements")]
            public DestinationData[] Elements { get; set; }
        }

        public class DestinationData
        {
            [JsonProperty("distance")]
            public ValuePair Distance { get; set; }

            [JsonProperty("duration")]
            public ValuePair Duration { get; set; }

            [JsonProperty("status")]
            public GoogleWayStatus Status { get; set; }
        }

        public class ValuePair
        {
            [JsonProperty("text")]
            public string Text { get; set; }

            /// <summary>
            /// An integer amount: metres for distance and seconds for duration in that API. Text
            /// holds the formatted version.
            /// </summary>
            [JsonProperty("value")]
            public int Value { get; set; }
        }
    }
}
