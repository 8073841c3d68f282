// Stands in for MvvmCross.Binding.Bindings.Target.MvxPropertyInfoTargetBinding: binds a public
// property of the target by reflection. When the target has an event named <Property>Changed, the
// binding is two-way by default and reports the property's new value on that event.
using System;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo _property;
        private readonly EventInfo _changedEvent;
        private Delegate _changedHandler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property)
            : base(target)
        {
            _property = property;
            _changedEvent = target.GetType().GetEvent(property.Name + "Changed");
        }

        public override Type TargetType => _property.PropertyType;

        /// <summary>
        /// In MvvmCross this class stays one-way and does not subscribe.
        /// MvxWithEventPropertyInfoTargetBinding handles &lt;Property&gt;Changed there; this stub
        /// does both.
        /// </summary>
        public override MvxBindingMode DefaultMode => _changedEvent != null && _property.CanRead ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            _property.SetValue(target, value);
        }

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null || _changedEvent == null || _changedHandler != null)
            {
                return;
            }

            var onChanged = typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnTargetChanged), BindingFlags.Instance | BindingFlags.NonPublic);
            _changedHandler = Delegate.CreateDelegate(_changedEvent.EventHandlerType, this, onChanged);
            _changedEvent.AddEventHandler(target, _changedHandler);
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            var target = Target;
            if (target != null)
            {
                FireValueChanged(_property.GetValue(target));
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            var target = Target;
            if (isDisposing && target != null && _changedHandler != null)
            {
                _changedEvent.RemoveEventHandler(target, _changedHandler);
                _changedHandler = null;
            }

            base.Dispose(isDisposing);
        }
    }
}
