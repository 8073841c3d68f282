// Stands in for MvvmCross.Core.Navigation.IMvxNavigationService: navigate to view models (by type,
// with a parameter, awaiting a result, or an existing instance), close them, and send presentation hints.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation.EventArguments;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Navigation
{
    public interface IMvxNavigationService
    {
        event EventHandler<NavigateEventArgs> BeforeNavigate;

        event EventHandler<NavigateEventArgs> AfterNavigate;

        event EventHandler<NavigateEventArgs> BeforeClose;

        event EventHandler<NavigateEventArgs> AfterClose;

        Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null);

        Task Navigate<TViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel;

        Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter>;

        /// <summary>
        /// Completes when the shown view model closes: with its result, or the default when it closes
        /// without one or the token is cancelled (which closes it).
        /// </summary>
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
            where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Close(IMvxViewModel viewModel);

        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);

        Task<bool> ChangePresentation(MvxPresentationHint hint);
    }
}
