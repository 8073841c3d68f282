// Stands in for MvvmCross.Platform.Core.IMvxMainThreadDispatcher: runs an action on the UI thread.
// The platform (stubs/MvvmCross.Droid, or a test) supplies it.
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        /// <summary>
        /// Runs the action on the main thread: at once when called there, else queued. With
        /// maskExceptions an exception from the action is traced instead of thrown.
        /// </summary>
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}
