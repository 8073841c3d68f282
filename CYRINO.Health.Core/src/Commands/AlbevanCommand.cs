/*
 * Synchronous MvvmCross commands, untyped and typed, that check an optional predicate before
 * running their action. Any exception the action throws is reported and logged rather than
 * reaching the view. The parameterless CanExecute and Execute overloads forward a null parameter
 * to the object overloads, which hold all the logic.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.ExtensionMethods;

namespace CYRINO.Health.Core.Commands
{
    public class AlbevanCommand : MvxCommandBase, IMvxCommand, ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _execute;

        public AlbevanCommand(Action execute) : this(execute, null)
        {
        }

        public AlbevanCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute()
        {
            Execute(null);
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always executable, and this untyped variant ignores
            // the parameter.
            return _canExecute == null || _canExecute();
        }

        public virtual void Execute(object parameter)
        {
            // A false predicate makes Execute return silently. Exceptions thrown by the predicate
            // itself are outside the try and reach the caller.
            if (!CanExecute(parameter))
                return;

            try
            {
                _execute();
            }
            catch (Exception ex)
            {
                //do not use Analytics.TrackException directly here
                ex.TrackException(false, "AlbevanCommand.Execute");
                Logger.Error(ex.ToString());
            }
        }
    }

    public class AlbevanCommand<T> : MvxCommandBase, IMvxCommand, ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly Action<T> _execute;

        public AlbevanCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public AlbevanCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public void Execute()
        {
            Execute(null);
        }

        public bool CanExecute(object parameter)
        {
            // The parameter is converted to T through MvvmCross's MakeSafeValueCore before the
            // predicate sees it, so the null from the parameterless overloads also goes through
            // that conversion.
            return _canExecute == null || _canExecute((T)MvxCrossCoreExtensions.MakeSafeValueCore(typeof(T), parameter));
        }

        public virtual void Execute(object parameter)
        {
            if (!CanExecute(parameter))
                return;

            try
            {
                // The conversion is repeated here inside the try, so a conversion failure at this
                // point is caught and logged like a failure of the action.
                _execute((T)MvxCrossCoreExtensions.MakeSafeValueCore(typeof(T), parameter));
            }
            catch (Exception ex)
            {
                //do not use Analytics.TrackException directly here
                ex.TrackException(false, $"AlbevanCommand<{typeof(T)}>.Execute");
                Logger.Error(ex.ToString());
            }
        }
    }
}
