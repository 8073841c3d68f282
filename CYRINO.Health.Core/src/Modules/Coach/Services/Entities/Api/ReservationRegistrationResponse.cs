/*
 * Data shapes for the JSON reply to a reservation registration, mapped by Json.NET from the
 * camel-case names in each JsonProperty attribute.
 */
using Newtonsoft.Json;
using System;
using CYRINO.Health.Core.Entity.Net.Edge;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class ReservationRegistrationResponse {
        [JsonProperty (PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty (PropertyName = "status")]
        public string Status { get; set; }

        /// <summary>
        /// The nested event is read into the Event class below, which keeps only its id, summary
        /// and description.
        /// </summary>
        [JsonProperty (PropertyName = "event")]
        public Event Event { get; set; }

        /// <summary>
        /// The time fields are non-nullable DateTimeOffset, so one missing from the JSON stays at
        /// default(DateTimeOffset), while offsets present in the text are kept.
        /// </summary>
        [JsonProperty (PropertyName = "start")]
        public DateTimeOffset Start { get; set; }

        [JsonProperty (PropertyName = "end")]
        public DateTimeOffset End { get; set; }

        /// <summary>
        /// Attendee, creator and last updater all share the EdgeIdentity type.
        /// </summary>
        [JsonProperty (PropertyName = "attendee")]
        public EdgeIdentity Attendee { get; set; }

        [JsonProperty (PropertyName = "cost")]
        public double Cost { get; set; }

        [JsonProperty (PropertyName = "created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty (PropertyName = "expiresAt")]
        public DateTimeOffset ExpiresAt { get; set; }

        [JsonProperty (PropertyName = "createdBy")]
        public EdgeIdentity CreatedBy { get; set; }

        [JsonProperty (PropertyName = "updated")]
        public DateTimeOffset Updated { get; set; }

        [JsonProperty (PropertyName = "updatedBy")]
        public EdgeIdentity UpdatedBy { get; set; }
        }

    public class Event
        {
        [JsonProperty (PropertyName = "id")]
        public string Id { get; set; }
        [JsonProperty (PropertyName = "summary")]
        public string Summary { get; set; }
        [JsonProperty (PropertyName = "description")]
        public string Description { get; set; }
    }
}
