using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.ViewModels
{
    public static class AlbevanViewModelConnectionExtension
    {
        /// <summary>
        /// Asks the platform's reachability check; Success means the internet can be reached.
        /// </summary>
        public static Task<NetworkStatus> CheckConnection(this IBaseAlbevanViewModel viewModel)
        {
            return Mvx.Resolve<IReachability>().CheckInternetConnectionStatusAsync();
        }
    }
}
