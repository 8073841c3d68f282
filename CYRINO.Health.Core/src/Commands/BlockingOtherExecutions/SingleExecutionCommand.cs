/*
 * Commands that ignore repeated Execute calls arriving within a short window after an accepted
 * call, 350 ms by default. The window is a static Task, so every instance of the untyped class
 * shares one window, and every instance of each closed generic type shares another. A tap on one
 * command therefore also blocks the other commands of that type.
 */
using System;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Commands.BlockingOtherExecutions
{
    public class SingleExecutionCommand : AlbevanCommand
    {
        private const int DefaultDelayToPreventDoubleExecutionInMs = 350;

        private static Task _preventDoubleClickTask;

        private int DelayInMs { get; }

        public SingleExecutionCommand(Action execute, int delayInMs = DefaultDelayToPreventDoubleExecutionInMs) : base(execute)
        {
            DelayInMs = delayInMs;
        }

        public SingleExecutionCommand(Action execute, Func<bool> canExecute, int delayInMs = DefaultDelayToPreventDoubleExecutionInMs) : base(execute, canExecute)
        {
            DelayInMs = delayInMs;
        }

        public override void Execute(object parameter)
        {
            if (_preventDoubleClickTask != null && !_preventDoubleClickTask.IsCompleted)
                return;

            // The window starts before base.Execute checks the predicate, so even a call rejected
            // by CanExecute blocks later calls. With the default 350 ms, a second call at 200 ms
            // returns at the check above and one at 400 ms runs.
            _preventDoubleClickTask = Task.Run(async () => await Task.Delay(DelayInMs));

            base.Execute(parameter);
        }
    }

    public class SingleExecutionCommand<T> : AlbevanCommand<T>
    {
        private const int DefaultDelayToPreventDoubleExecutionInMs = 350;

        private static Task _preventDoubleClickTask;

        private int DelayInMs { get; }

        public SingleExecutionCommand(Action<T> execute, int delayInMs = DefaultDelayToPreventDoubleExecutionInMs) : base(execute)
        {
            DelayInMs = delayInMs;
        }

        public SingleExecutionCommand(Action<T> execute, Func<T, bool> canExecute, int delayInMs = DefaultDelayToPreventDoubleExecutionInMs) : base(execute, canExecute)
        {
            DelayInMs = delayInMs;
        }

        public override void Execute(object parameter)
        {
            if (_preventDoubleClickTask != null && !_preventDoubleClickTask.IsCompleted)
                return;

            _preventDoubleClickTask = Task.Run(async () => await Task.Delay(DelayInMs));

            base.Execute(parameter);
        }
    }
}
