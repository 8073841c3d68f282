/*
 * Provides a QA logger that, while enabled, takes the place of the global Logger, forwards each
 * message to the logger installed before it, keeps messages per tag in memory and pushes each one
 * to a single listener. Enabling captures the previous logger and level through Instance, and
 * disabling puts them back.
 */
using System.Collections.Generic;

using System.Linq;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public class QaLogger : ILogger
    {
        private static QaLogger _instance;

        private static ILogger LoggerOriginal;

        private static LogLevel LogLevelOriginal;

        public static QaLogger Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                // Captured once, on first access, before EnableQaLogger swaps the global logger,
                // so later restores use this pair.
                LoggerOriginal = Logger.Instance;
                LogLevelOriginal = Logger.LogLevel;
                _instance = new QaLogger();

                return _instance;
            }
        }

        public static bool IsEnabled { get; private set; }

        public static void EnableQaLogger(bool enable)
        {
            // Repeated calls with the same value do nothing; since IsEnabled starts false, a
            // disable before any enable never restores an uncaptured logger.
            if (IsEnabled == enable)
            {
                return;
            }

            if (enable)
            {
                // Verbose lets every level through to this logger while QA logging is on.
                Logger.SetLogger(Instance, LogLevel.Verbose);
                IsEnabled = true;
            }
            else
            {
                Logger.SetLogger(LoggerOriginal, LogLevelOriginal);
                IsEnabled = false;
            }
        }

        private readonly Dictionary<string, List<QaLogItem>> _logsStorage =
            new Dictionary<string, List<QaLogItem>>();

        private IQaLogListener _listener;

        private QaLogger()
        {
        }

        public void SetLogsListener(IQaLogListener logListener)
        {
            _listener = logListener;
        }

        public void Debug(string message, string tag = "")
        {
            LoggerOriginal?.Debug(message, tag);
            TraceItem(message, LogLevel.Debug, tag);
        }

        public void Error(string message, string tag = "")
        {
            LoggerOriginal?.Error(message, tag);
            TraceItem(message, LogLevel.Error, tag);
        }

        public void Trace(string message, string tag = "")
        {
            LoggerOriginal?.Trace(message, tag);
            // Trace messages are stored with the Verbose level.
            TraceItem(message, LogLevel.Verbose, tag);
        }

        public void Warn(string message, string tag = "")
        {
            LoggerOriginal?.Warn(message, tag);
            TraceItem(message, LogLevel.Warning, tag);
        }

        private void TraceItem(string message, LogLevel logLevel, string tag)
        {
            var item = new QaLogItem(message, logLevel, tag);
            // The listener sees every item, including ones with a null tag, which are not stored
            // because a dictionary key cannot be null.
            _listener?.OnNewLog(item);

            if (tag == null)
            {
                return;
            }

            if (!_logsStorage.ContainsKey(tag))
            {
                _logsStorage[tag] = new List<QaLogItem>();
            }

            _logsStorage[tag].Add(item);
        }

        public IList<QaLogItem> GetLogs(string tag)
        {
            if (!_logsStorage.ContainsKey(tag))
            {
                return new List<QaLogItem>();
            }

            // Returns a copy, so the caller can iterate while new items are added; a null tag
            // throws from ContainsKey.
            return _logsStorage[tag].ToList();
        }
    }
}
