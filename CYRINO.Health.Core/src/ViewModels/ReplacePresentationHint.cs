/*
 * A presentation hint that carries the view model to be replaced and the request for the view
 * model that takes its place. Both are fixed at construction and neither is checked for null.
 */
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public class ReplacePresentationHint : MvxPresentationHint
    {
        public IMvxViewModel ViewModelToReplace { get; }
        public MvxViewModelInstanceRequest ViewModelRequest { get; }

        public ReplacePresentationHint(IMvxViewModel viewModelToReplace, MvxViewModelInstanceRequest viewModelRequest)
        {
            ViewModelToReplace = viewModelToReplace;
            ViewModelRequest = viewModelRequest;
        }
    }
}
