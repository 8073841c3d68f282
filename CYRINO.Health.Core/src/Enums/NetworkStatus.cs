/*
 * Network request outcomes: success, unreachable, service unavailable, unauthorized, not found,
 * serialization error, and several kinds of cancellation. Undefined is the default.
 */
namespace CYRINO.Health.Core.Enums
{
    public enum NetworkStatus
    {
        Undefined,
        Success,
        NotReachable,
        ServiceUnavailable,
        RequestCanceled,
        Unauthorized,
        NotFound404,
        SerializationError,
        ClientCanceled,
        ServerCanceled
    }
}
