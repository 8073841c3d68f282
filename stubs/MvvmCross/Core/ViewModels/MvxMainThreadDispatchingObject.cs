// Stands in for MvvmCross.Core.ViewModels.MvxMainThreadDispatchingObject: runs actions through the
// platform's main-thread dispatcher, or inline when there is none (no UI, tests).
using System;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadDispatcher Dispatcher => MvxMainThreadDispatcher.Instance;

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null)
            {
                action();
                return;
            }

            dispatcher.RequestMainThreadAction(action, maskExceptions);
        }
    }
}
