using System;
using Android.Widget;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    /// <summary>
    /// Hands the bound object to the children of the layout that take a data context of their own.
    /// </summary>
    public class LayoutDataContextBinding : MvxAndroidTargetBinding
    {
        public LayoutDataContextBinding(LinearLayout target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(object);

        protected override void SetValueImpl(object target, object value)
        {
            var layout = (LinearLayout)target;
            for (var i = 0; i < layout.ChildCount; i++)
            {
                if (layout.GetChildAt(i) is IMvxDataConsumer consumer)
                {
                    consumer.DataContext = value;
                }
            }
        }
    }
}
