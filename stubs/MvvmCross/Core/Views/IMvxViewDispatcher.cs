// Stands in for MvvmCross.Core.Views.IMvxViewDispatcher and a dispatcher over a presenter: the
// main-thread dispatcher that also takes show requests and presentation hints to the presenter on
// the main thread. The platform's setup creates one (CreateViewDispatcher).
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);

        bool ChangePresentation(MvxPresentationHint hint);
    }

    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        public MvxViewDispatcher(IMvxMainThreadDispatcher mainThreadDispatcher, IMvxViewPresenter presenter)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            Presenter = presenter;
        }

        public IMvxViewPresenter Presenter { get; }

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            return _mainThreadDispatcher.RequestMainThreadAction(action, maskExceptions);
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            return RequestMainThreadAction(() => Presenter.Show(request));
        }

        public bool ChangePresentation(MvxPresentationHint hint)
        {
            return RequestMainThreadAction(() => Presenter.ChangePresentation(hint));
        }
    }
}
