/*
 * Wraps MvvmCross async commands, with and without a typed parameter, so that an exception
 * escaping the executed delegate is reported and logged instead of propagating. Both classes only
 * override ExecuteAsyncImpl. The delegates, the can-execute check and the concurrency flag are all
 * left to the MvxAsyncCommand base constructors.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Commands
{
    public class AlbevanAsyncCommand : MvxAsyncCommand
    {
        public AlbevanAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false) : base(execute, canExecute, allowConcurrentExecutions)
        {
        }

        public AlbevanAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false) : base(execute, canExecute, allowConcurrentExecutions)
        {
        }

        protected override async Task ExecuteAsyncImpl(object parameter)
        {
            try
            {
                // Because of ConfigureAwait(false), the catch block below may run on a thread-pool
                // thread rather than the calling context.
                await base.ExecuteAsyncImpl(parameter).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                //do not use Analytics.TrackException directly here
                ex.TrackException(false, "AlbevanAsyncCommand.ExecuteAsyncImpl");
                // The exception is swallowed after logging, so an awaiting caller sees the command
                // complete normally.
                Logger.Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Typed variant whose report tag includes the type argument, for example
    /// AlbevanAsyncCommand&lt;System.Int32&gt;.ExecuteAsyncImpl.
    /// </summary>
    public class AlbevanAsyncCommand<T> : MvxAsyncCommand<T>
    {
        public AlbevanAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false) : base(execute, canExecute, allowConcurrentExecutions)
        {
        }

        public AlbevanAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false) : base(execute, canExecute, allowConcurrentExecutions)
        {
        }

        protected override async Task ExecuteAsyncImpl(object parameter)
        {
            try
            {
                await base.ExecuteAsyncImpl(parameter).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                //do not use Analytics.TrackException directly here
                ex.TrackException(false, $"AlbevanAsyncCommand<{typeof(T)}>.ExecuteAsyncImpl");
                Logger.Error(ex.ToString());
            }
        }
    }
}
