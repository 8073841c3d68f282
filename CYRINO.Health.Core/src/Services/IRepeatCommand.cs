/*
 * Fluent timing contract in which each call returns IRepeatCommand, so Repeat, Delay, Cancel and
 * ExecuteOnShow chain. ISetterableCommand accepts an ICommand.
 */
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Services
{
    public interface IRepeatCommand
    {
        IRepeatCommand Repeat(TimeSpan time, int count, bool isExecutedOnCreate);
        IRepeatCommand Cancel();
        IRepeatCommand Delay(TimeSpan delay);
        IRepeatCommand ExecuteOnShow();
    }

    public interface ISetterableCommand
    {
        void SetCommand(ICommand finishDelayRunCommand);
    }
}
