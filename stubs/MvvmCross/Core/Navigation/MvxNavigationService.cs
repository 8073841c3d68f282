// Stands in for MvvmCross.Core.Navigation.MvxNavigationService: loads the view model through the
// loader and asks the platform's view dispatcher (resolved when first needed) to show it as an
// instance request; closing goes to the presenter as a close hint.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation.EventArguments;
using MvvmCross.Core.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.Navigation
{
    public class MvxNavigationService : IMvxNavigationService
    {
        public MvxNavigationService(IMvxViewModelLoader viewModelLoader)
        {
            ViewModelLoader = viewModelLoader;
        }

        protected IMvxViewModelLoader ViewModelLoader { get; }

        protected virtual IMvxViewDispatcher ViewDispatcher => Mvx.Resolve<IMvxViewDispatcher>();

        public event EventHandler<NavigateEventArgs> BeforeNavigate;

        public event EventHandler<NavigateEventArgs> AfterNavigate;

        public event EventHandler<NavigateEventArgs> BeforeClose;

        public event EventHandler<NavigateEventArgs> AfterClose;

        public Task Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null)
        {
            var request = new MvxViewModelInstanceRequest(viewModel) { PresentationValues = presentationBundle.SafeGetData() };
            ViewModelLoader.ReloadViewModel(viewModel, request, null);
            return Show(request);
        }

        public Task Navigate<TViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel)) { PresentationValues = presentationBundle.SafeGetData() };
            request.ViewModelInstance = ViewModelLoader.LoadViewModel(request, null);
            request.ViewModelType = request.ViewModelInstance.GetType();
            return Show(request);
        }

        public Task Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel)) { PresentationValues = presentationBundle.SafeGetData() };
            request.ViewModelInstance = ViewModelLoader.LoadViewModel(request, param, null);
            request.ViewModelType = request.ViewModelInstance.GetType();
            return Show(request);
        }

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken))
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel)) { PresentationValues = presentationBundle.SafeGetData() };
            var viewModel = (IMvxViewModelResult)ViewModelLoader.LoadViewModel(request, param, null);
            request.ViewModelInstance = viewModel;
            request.ViewModelType = viewModel.GetType();
            var closed = new TaskCompletionSource<object>();
            viewModel.CloseCompletionSource = closed;

            using (cancellationToken.Register(() => Close(viewModel)))
            {
                await Show(request);
                var result = await closed.Task;
                return result == null ? default(TResult) : (TResult)result;
            }
        }

        /// <summary>
        /// A view model that was awaited for a result and closes without one gives the default result.
        /// </summary>
        public Task<bool> Close(IMvxViewModel viewModel)
        {
            var args = new NavigateEventArgs(viewModel);
            BeforeClose?.Invoke(this, args);
            if (args.Cancel)
            {
                return Task.FromResult(false);
            }

            var closed = ViewDispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel));
            (viewModel as IMvxViewModelResult)?.CloseCompletionSource?.TrySetResult(null);
            AfterClose?.Invoke(this, args);
            return Task.FromResult(closed);
        }

        /// <summary>
        /// The awaiting caller gets the result once the view model has been closed.
        /// </summary>
        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            var completion = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            // Here an exception from Close propagates with the completion source detached from the
            // view model and never set; MvvmCross catches it, faults the awaited task with it and
            // returns false.
            var closed = await Close(viewModel);
            if (closed)
            {
                completion?.TrySetResult(result);
            }
            else
            {
                viewModel.CloseCompletionSource = completion;
            }

            return closed;
        }

        public Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            return Task.FromResult(ViewDispatcher.ChangePresentation(hint));
        }

        private Task Show(MvxViewModelInstanceRequest request)
        {
            var args = new NavigateEventArgs(request.ViewModelInstance);
            BeforeNavigate?.Invoke(this, args);
            if (args.Cancel)
            {
                return Task.CompletedTask;
            }

            ViewDispatcher.ShowViewModel(request);
            AfterNavigate?.Invoke(this, args);
            return Task.CompletedTask;
        }
    }
}
