/*
 * Output sink for log messages; Util.Logger forwards to it after level filtering.
 */
namespace CYRINO.Mobile.Logging {
    public interface ILogger {

        void Debug(string message, string tag);

        void Warn(string message, string tag);

        void Error(string message, string tag);

        void Trace(string message, string tag);
    }
}
