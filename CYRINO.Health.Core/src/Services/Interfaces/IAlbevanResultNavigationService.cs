/*
 * Closes a view model that produces a result and passes that result back. If no result is given,
 * default(TResult) is used.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IAlbevanResultNavigationService : IResultNavigation
    {
        Task<bool> Close<TResult>(IBaseViewModelResult<TResult> viewModel, TResult result = default(TResult));
    }   
}
