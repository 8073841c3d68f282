/*
 * Sets a TextViewX's Underlined flag from a bound bool; no event is subscribed, so nothing flows
 * back to the view model.
 */
using System;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    public class TextViewUnderlinedBinding : MvxAndroidTargetBinding
    {
        public TextViewUnderlinedBinding(TextViewX target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(bool);

        /// <summary>
        /// A null or non-bool value fails the cast.
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            ((TextViewX)target).Underlined = (bool)value;
        }
    }
}
