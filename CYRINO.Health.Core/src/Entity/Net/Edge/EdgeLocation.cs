/*
 * Shapes a product and its standard price. Every property has an explicit key and is marked to be
 * skipped when null on serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeProduct
    {
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "sku", NullValueHandling = NullValueHandling.Ignore)]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "upccode", NullValueHandling = NullValueHandling.Ignore)]
        public string UpcСode { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore has no effect on non-nullable value types, so this bool is
        /// always written, including when it is false; the same holds for Display, AgeMin,
        /// CanUseLtBucks and Standard.
        /// </summary>
        [JsonProperty(PropertyName = "published", NullValueHandling = NullValueHandling.Ignore)]
        public bool Published { get; set; }

        [JsonProperty(PropertyName = "display", NullValueHandling = NullValueHandling.Ignore)]
        public bool Display { get; set; }

        /// <summary>
        /// Defaults to 0 when absent. Unlike AgeMax, it cannot represent a missing value.
        /// </summary>
        [JsonProperty(PropertyName = "ageMin", NullValueHandling = NullValueHandling.Ignore)]
        public int AgeMin { get; set; }

        /// <summary>
        /// Typed as object, so any JSON value is accepted. A number comes back boxed as a long
        /// under Newtonsoft rather than as an int, and null stays null.
        /// </summary>
        [JsonProperty(PropertyName = "ageMax", NullValueHandling = NullValueHandling.Ignore)]
        public object AgeMax { get; set; }

        [JsonProperty(PropertyName = "canUseLtBucks", NullValueHandling = NullValueHandling.Ignore)]
        public bool CanUseLtBucks { get; set; }

        [JsonProperty(PropertyName = "tags", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Tags { get; set; }

        /// <summary>
        /// A single EdgePrice object, not a list; it stays null when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "prices", NullValueHandling = NullValueHandling.Ignore)]
        public EdgePrice Prices { get; set; }
    }

    public class EdgePrice
    {
        /// <summary>
        /// Reads as 0 when the key is missing, which cannot be told apart from a zero price.
        /// </summary>
        [JsonProperty(PropertyName = "standard", NullValueHandling = NullValueHandling.Ignore)]
        public double Standard { get; set; }
    }
}
