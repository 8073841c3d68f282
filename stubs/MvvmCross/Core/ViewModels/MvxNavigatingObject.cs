// Stands in for MvvmCross.Core.ViewModels.MvxNavigatingObject: ShowViewModel through the platform's
// view dispatcher, which hands the request to the presenter (the view then loads its view model).
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected bool ShowViewModel<TViewModel>()
            where TViewModel : IMvxViewModel
        {
            return Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel)));
        }
    }
}
