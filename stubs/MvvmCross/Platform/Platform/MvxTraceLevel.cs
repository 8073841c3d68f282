// Stands in for MvvmCross.Platform.Platform.MvxTraceLevel: how serious a trace line is.
namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }
}
