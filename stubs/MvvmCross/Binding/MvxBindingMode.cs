// Stands in for MvvmCross.Binding.MvxBindingMode: which way a binding moves values. Default takes the
// target binding's own default.
namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }
}
