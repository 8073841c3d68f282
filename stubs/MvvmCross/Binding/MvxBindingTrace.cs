// Stands in for MvvmCross.Binding.MvxBindingTrace: trace lines from the binding layer.
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
    public static class MvxBindingTrace
    {
        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            MvxTrace.TaggedTrace(level, "MvxBind", message, args);
        }
    }
}
