// Stands in for MvvmCross.Platform.Platform.IMvxTrace: where MvvmCross trace lines go. A platform
// setup supplies one from CreateDebugTrace.
namespace MvvmCross.Platform.Platform
{
    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, string message);
    }
}
