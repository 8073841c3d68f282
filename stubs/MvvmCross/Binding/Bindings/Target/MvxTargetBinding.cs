// Stands in for MvvmCross.Binding.Bindings.Target.MvxTargetBinding and MvxConvertingTargetBinding:
// bases for target bindings. The converting one fits the value to TargetType and passes it, with the
// target, to SetValueImpl.
using System;
using MvvmCross.Platform.ExtensionMethods;

namespace MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        /// <summary>
        /// Held strongly and cleared only by Dispose; MvvmCross holds the target by WeakReference,
        /// so there Target also turns null once the target is collected.
        /// </summary>
        protected object Target { get; private set; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                Target = null;
            }
        }
    }

    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target)
            : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }

            // Unlike MvvmCross, changes the target reports while SetValueImpl runs still reach
            // ValueChanged.
            SetValueImpl(target, MakeSafeValue(value));
        }

        protected virtual object MakeSafeValue(object value)
        {
            return TargetType.MakeSafeValueCore(value);
        }

        protected abstract void SetValueImpl(object target, object value);
    }
}
