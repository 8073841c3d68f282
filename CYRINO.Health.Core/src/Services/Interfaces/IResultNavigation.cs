/*
 * Navigates to a view model that returns a value and awaits its TResult. The constraints tie
 * TViewModel to both its parameter type and its result type. A CancellationToken can be passed and
 * defaults to none.
 */
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IResultNavigation
    {
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
            where TViewModel : AlbevanViewModelResult<TParameter, TResult>
            where TParameter : AlbevanViewModelParameter;
    }
}
