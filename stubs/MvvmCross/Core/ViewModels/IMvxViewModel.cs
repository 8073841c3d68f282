// Stands in for MvvmCross.Core.ViewModels.IMvxViewModel and its generic forms: the view model
// lifecycle the loader and the views drive, the parameter it is prepared with, and the result it
// hands back to the view model that awaited it.
using System.Threading.Tasks;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        void ViewCreated();

        void ViewAppearing();

        void ViewAppeared();

        void ViewDisappearing();

        void ViewDisappeared();

        /// <summary>
        /// viewFinishing is true when the view goes for good, false when only recreated.
        /// </summary>
        void ViewDestroy(bool viewFinishing = true);

        /// <summary>
        /// Restores saved state, before Start.
        /// </summary>
        void ReloadState(IMvxBundle state);

        void Start();

        void SaveState(IMvxBundle state);

        void Prepare();

        Task Initialize();

        /// <summary>
        /// The running Initialize, set by the loader.
        /// </summary>
        Task InitializeTask { get; set; }
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public interface IMvxViewModelResult : IMvxViewModel
    {
        /// <summary>
        /// Set by the navigation service while a caller awaits this view model's result; completing
        /// it ends that await (null stands for the default result).
        /// </summary>
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModelResult<TResult> : IMvxViewModelResult
    {
    }

    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }
}
