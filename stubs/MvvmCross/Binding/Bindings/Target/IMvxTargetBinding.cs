// Stands in for MvvmCross.Binding.Bindings.Target.IMvxTargetBinding and MvxTargetChangedEventArgs:
// the target end of a binding: sets the target's value, and for two-way bindings reports the
// target's own changes.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IMvxBinding
    {
        Type TargetType { get; }

        MvxBindingMode DefaultMode { get; }

        void SetValue(object value);

        /// <summary>
        /// Starts listening to the target, after which ValueChanged is raised.
        /// </summary>
        void SubscribeToEvents();

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
