// Stands in for MvvmCross.Platform.Core.MvxMainThreadDispatcher: the current main-thread dispatcher
// (set by the setup, or by a test) and a helper for dispatchers that mask exceptions.
using System;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Core
{
    public abstract class MvxMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        /// <summary>
        /// The dispatcher view models and commands raise their events through; null means run
        /// inline on the calling thread.
        /// </summary>
        public static IMvxMainThreadDispatcher Instance { get; set; }

        protected MvxMainThreadDispatcher()
        {
            Instance = this;
        }

        public abstract bool RequestMainThreadAction(Action action, bool maskExceptions = true);

        protected static void ExceptionMaskedAction(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }

            try
            {
                action();
            }
            catch (Exception exception)
            {
                MvxTrace.TaggedTrace(MvxTraceLevel.Error, "MvxDispatch", "Exception masked on main thread: {0}", exception);
            }
        }
    }
}
