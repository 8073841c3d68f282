// Stands in for MvvmCross.Core.ViewModels.IMvxViewModelLoader: builds a view model for a request and
// runs its start-up lifecycle.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelLoader
    {
        /// <summary>
        /// An instance request that carries its view model returns that view model as it is.
        /// </summary>
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);

        /// <summary>
        /// As LoadViewModel, with Prepare(param) called first.
        /// </summary>
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState);

        /// <summary>
        /// Runs the start-up lifecycle on a view model that was built elsewhere.
        /// </summary>
        IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle savedState);
    }
}
