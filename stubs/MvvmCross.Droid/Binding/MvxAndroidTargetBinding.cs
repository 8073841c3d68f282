// Stands in for MvvmCross.Binding.Droid.Target.MvxAndroidTargetBinding: the base of the app's own
// target bindings on Android views (registered by name in Setup.FillTargetFactories); the value,
// fitted to TargetType, reaches SetValueImpl with the view.
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target)
            : base(target)
        {
        }
    }
}
