/*
 * Abstracts an asynchronous check that reports the internet connection as a NetworkStatus.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IReachability
    {
        Task<NetworkStatus> CheckInternetConnectionStatusAsync();
    }
}
