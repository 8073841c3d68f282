// Stands in for MvvmCross.Platform.Platform.MvxTrace: formats trace lines and hands them to the
// IMvxTrace the setup installed (MvxDebugTrace until then).
using System;
using System.Diagnostics;
using System.Globalization;

namespace MvvmCross.Platform.Platform
{
    public static class MvxTrace
    {
        private static IMvxTrace _sink = new MvxDebugTrace();

        public static IMvxTrace Sink
        {
            get => _sink;
            set => _sink = value ?? new MvxDebugTrace();
        }

        public static void TaggedTrace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            var text = args == null || args.Length == 0
                ? message
                : string.Format(CultureInfo.InvariantCulture, message, args);
            _sink.Trace(level, tag, text);
        }
    }

    /// <summary>
    /// Writes trace lines to the debugger output.
    /// </summary>
    public class MvxDebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            Debug.WriteLine($"{tag}: {level}: {message}");
        }
    }
}
