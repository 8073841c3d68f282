/*
 * View model that returns a result. It adds IMvxViewModelResult<TResult> and a navigation service
 * whose Close accepts a TResult.
 */
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public interface IBaseViewModelResult<TResult> : IBaseAlbevanViewModel, IMvxViewModel, IMvxViewModelResult<TResult>
    {
        IAlbevanResultNavigationService NavigationService { get; }
    }
}
