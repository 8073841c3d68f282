/*
 * Logger that discards every message; Util.Logger falls back to it when no logger, or a null one,
 * is set.
 */
namespace CYRINO.Mobile.Logging {
    public class NoLog : ILogger {

        public void Debug(string message, string tag = "") { }

        public void Warn(string message, string tag = "") { }

        public void Error(string message, string tag = "") { }

        public void Trace(string message, string tag = "") { }

    }
}
