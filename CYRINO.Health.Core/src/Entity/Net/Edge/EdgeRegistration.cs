/*
 * Holds a registration window and attendee limits from camelCase keys, plus the allowed
 * registration types as a RegistrationType array.
 */
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeRegistration
    {
        [JsonProperty("minAttendees")]
        public int MinAttendees { get; set; }

        [JsonProperty("maxAttendees")]
        public int MaxAttendees { get; set; }

        /// <summary>
        /// Default Newtonsoft date handling sets Kind from the text: a trailing Z gives Utc, and an
        /// explicit offset is converted to local time.
        /// </summary>
        [JsonProperty("start")]
        public System.DateTime Start { get; set; }

        [JsonProperty("end")]
        public System.DateTime End { get; set; }

        [JsonProperty("types")]
        public Enums.RegistrationType[] Types { get; set; }
    }
}
