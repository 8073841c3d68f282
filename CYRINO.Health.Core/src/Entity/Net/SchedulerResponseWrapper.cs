/*
 * Extends ResponseWrapper with the HTTP status code and a parsed bad-request body, so callers can
 * check for specific validation reasons.
 */
using CYRINO.Health.Core.Entity.Net.Edge;
using CYRINO.Health.Core.Enums;
using System.Linq;
using System.Net;

namespace CYRINO.Health.Core.Entity.Net
{
    public class SchedulerResponseWrapper<T> : ResponseWrapper<T>
    {
        public SchedulerResponseWrapper() { }
        public SchedulerResponseWrapper(NetworkStatus status)
            :base(status) { }

        public SchedulerResponseWrapper(NetworkStatus status, T response)
            :base(status, response) { }

        public HttpStatusCode HttpStatus { get; set; }

        /// <summary>
        /// Starts with an empty EdgeBadRequest, so the check below works even when no error body
        /// was parsed.
        /// </summary>
        public EdgeBadRequest BadRequestMessage { get; set; } = new EdgeBadRequest();

        /// <summary>
        /// True if any listed error has the given reason, not only the first one as FirstReason
        /// reports; false for an empty list.
        /// </summary>
        public bool TryDefineBadRequestError(BadRequestValidationError error)
        {
            return BadRequestMessage.Errors.Any(x => x.Reason == error);
        }
    }
}
