using System;
using Android.Views;
using CYRINO.Health.Core.Resources;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    public class ViewStyleBinding : MvxAndroidTargetBinding
    {
        public ViewStyleBinding(View target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(XStyle);

        /// <summary>
        /// Only styled views take the style; a null style or a plain view is left as it is.
        /// </summary>
        protected override void SetValueImpl(object target, object value)
        {
            if (target is IStyled styled && value is XStyle style)
            {
                styled.Style = style;
            }
        }
    }
}
