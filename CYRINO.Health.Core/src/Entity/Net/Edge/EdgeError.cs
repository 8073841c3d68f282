/*
 * Models a bad-request body: a message plus a list of per-property validation errors, each with a
 * BadRequestValidationError reason.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Entity.Net.Edge
{
    public class EdgeBadRequest
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "errors")]
        public List<EdgeError> Errors { get; set; } = new List<EdgeError>();

        /// <summary>
        /// Computed and never serialized. It is null when Errors is empty; otherwise it is the
        /// first error's reason.
        /// </summary>
        [JsonIgnore]
        public BadRequestValidationError? FirstReason => Errors.FirstOrDefault()?.Reason;
    }

    public class EdgeError
    {
        [JsonProperty(PropertyName = "property")]
        public string Property { get; set; }

        [JsonProperty(PropertyName = "reason")]
        public BadRequestValidationError Reason { get; set; }
    }
}
