/*
 * JSON body for registration status changes, with status, eventId and attendee under fixed names.
 * The Pending, Cancelled and Completed constants are the string values for Status, and JsonIgnore
 * keeps them out of the body.
 */
using CYRINO.Health.Core.Entity.Net.Edge;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.Coach.Services.Entities.Api
{
    public class ReservationRegistrationRequest
    {
        [JsonIgnore]
        public const string Pending = "pending";
        [JsonIgnore]
        public const string Cancelled = "cancelled";
        [JsonIgnore]
        public const string Completed = "completed";

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "eventId")]
        public string EventId { get; set; }

        [JsonProperty(PropertyName = "attendee")]
        public EdgeIdentity Attendee { get; set; }
    }
}
