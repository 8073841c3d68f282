/*
 * Collapses a LoginErrorState into the NetworkStatus it implies, so a login outcome can be handled
 * as a network result.
 */
namespace CYRINO.Health.Core.Enums
{
    public static class LoginErrorStateExtension
    {
        public static NetworkStatus ToNetworkStatus(this LoginErrorState state)
        {
            switch (state)
            {
                // LoginError and NotExistsSavedUser map to Success along with Success itself, so a
                // non-network failure never reads as a connectivity problem; any unlisted state
                // becomes Undefined.
                case LoginErrorState.Success:
                case LoginErrorState.LoginError:
                case LoginErrorState.NotExistsSavedUser:
                    return NetworkStatus.Success;
                case LoginErrorState.NetworkIsNotAvailable:
                    return NetworkStatus.NotReachable;
                case LoginErrorState.RequestCancelled:
                    return NetworkStatus.RequestCanceled;
                default: return NetworkStatus.Undefined;
            }
        }
    }
}
