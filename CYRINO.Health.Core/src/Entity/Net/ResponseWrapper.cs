/*
 * Pairs a NetworkStatus with an optional typed result. Success holds only for
 * NetworkStatus.Success, and Failed is its exact negation.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Entity.Net
{
    public class ResponseWrapper<T>
    {
        public ResponseWrapper() {}
        public ResponseWrapper(NetworkStatus status)
        {
            Status = status;
            // Clears Result to default(T): null for reference types and zero for numbers.
            Result = default(T);
        }
        /// <summary>
        /// Chains to the status-only constructor, then overwrites the default Result with the given
        /// response.
        /// </summary>
        public ResponseWrapper(NetworkStatus status, T response)
            : this(status)
        {
            Result = response;
        }

        public NetworkStatus Status { get; set; }
        public T Result { get; set; }

        public virtual bool Success => Status == NetworkStatus.Success;
        public virtual bool Failed => Status != NetworkStatus.Success;
    }
}
