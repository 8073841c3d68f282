// Stands in for MvvmCross.Core.ViewModels.MvxAsyncCommand and MvxAsyncCommand<T>: commands over async
// delegates. Unless concurrent runs are allowed, the command cannot execute while a run is going
// (CanExecuteChanged is raised when a run starts and ends). Cancel cancels the running token.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform.ExtensionMethods;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxAsyncCommandBase : MvxCommandBase, IMvxCommand
    {
        private readonly bool _allowConcurrentExecutions;
        private readonly object _syncRoot = new object();
        private CancellationTokenSource _cancellation;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _running > 0;

        protected CancellationToken CancelToken => _cancellation?.Token ?? CancellationToken.None;

        public void Cancel()
        {
            lock (_syncRoot)
            {
                _cancellation?.Cancel();
            }
        }

        public bool CanExecute(object parameter)
        {
            return (_allowConcurrentExecutions || !IsRunning) && CanExecuteImpl(parameter);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public void Execute()
        {
            Execute(null);
        }

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            lock (_syncRoot)
            {
                _running++;
                if (_cancellation == null)
                {
                    _cancellation = new CancellationTokenSource();
                }
            }

            // This is raised for every run, including when concurrent runs are allowed. MvvmCross
            // raises it only when they are not allowed, since only then does CanExecute change
            // while a run is going.
            RaiseCanExecuteChanged();
            try
            {
                // An OperationCanceledException from the run is not caught here, so with Execute
                // it leaves the async void method. MvvmCross's command catches it, traces it and
                // rethrows it only from ExecuteAsync, never from Execute.
                await ExecuteAsyncImpl(parameter);
            }
            finally
            {
                lock (_syncRoot)
                {
                    _running--;
                    if (_running == 0)
                    {
                        _cancellation.Dispose();
                        _cancellation = null;
                    }
                }

                RaiseCanExecuteChanged();
            }
        }

        protected abstract bool CanExecuteImpl(object parameter);

        protected abstract Task ExecuteAsyncImpl(object parameter);
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase
    {
        private readonly Func<CancellationToken, Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(token => execute(), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            return _execute(CancelToken);
        }
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((parameter, token) => execute(parameter), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter)
        {
            return _canExecute == null || _canExecute((T)typeof(T).MakeSafeValueCore(parameter));
        }

        protected override Task ExecuteAsyncImpl(object parameter)
        {
            return _execute((T)typeof(T).MakeSafeValueCore(parameter), CancelToken);
        }
    }
}
