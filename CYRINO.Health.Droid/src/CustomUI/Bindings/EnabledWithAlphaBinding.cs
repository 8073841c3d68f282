using System;
using Android.Views;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    public class EnabledWithAlphaBinding : MvxAndroidTargetBinding
    {
        private const float DisabledAlpha = 0.5f;

        public EnabledWithAlphaBinding(View target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(bool);

        /// <summary>
        /// A disabled view is also dimmed, so it looks as inactive as it is.
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            var view = (View)target;
            var isEnabled = (bool)value;
            view.Enabled = isEnabled;
            view.Alpha = isEnabled ? 1f : DisabledAlpha;
        }
    }
}
