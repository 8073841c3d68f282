/*
 * Reports Success when the connectivity plugin says the device is connected and NotReachable
 * otherwise, returned as an already completed task.
 */
namespace CYRINO.Health.Droid.Services
{
    using System.Threading.Tasks;
    using Core.Enums;
    using Core.Interfaces;
    using Plugin.Connectivity;

    public class ConnectivityChecker : IReachability
    {
        public Task<NetworkStatus> CheckInternetConnectionStatusAsync()
        {
            var status = CrossConnectivity.Current.IsConnected ?
                NetworkStatus.Success :
                NetworkStatus.NotReachable;
            return Task.FromResult(status);
        }
    }
}
