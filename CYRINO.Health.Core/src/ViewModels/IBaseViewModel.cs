/*
 * Adds IAlbevanNavigationService to the base view model, for screens that return no typed result.
 */
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public interface IBaseViewModel : IBaseAlbevanViewModel, IMvxViewModel
    {
        IAlbevanNavigationService NavigationService { get; }
    }
}
