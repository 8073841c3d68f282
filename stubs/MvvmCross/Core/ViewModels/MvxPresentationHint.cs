// Stands in for MvvmCross.Core.ViewModels.MvxPresentationHint and MvxClosePresentationHint: requests
// to the presenter other than showing a view model; the close hint asks it to close one.
namespace MvvmCross.Core.ViewModels
{
    public class MvxPresentationHint
    {
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; }
    }
}
