using CYRINO.Mobile.Logging;

namespace CYRINO.Mobile.Util {
    /// <summary>
    /// Empty logger that allows messages to be sent to whichever logger the host 
    /// application sets. All messages are output at the defined LogLevel, or not at all
    /// </summary>
    public static class Logger {

        /// <summary>
        /// Null until first read or SetLogger; Instance then falls back to NoLog.
        /// </summary>
        private static ILogger _instance;

        /// <summary>
        /// Global threshold; a message is written only when both this and the caller's context
        /// level reach the message's level.
        /// </summary>
        public static LogLevel LogLevel { get; set; }

        ///<summary>
        /// Gets the static instance of the logger
        ///</summary>
        public static ILogger Instance { get {return _instance ?? (_instance = new NoLog()); } }

        ///<summary>
        /// Sets the output log of the app
        ///</summary>
        ///<param name ="logger">The logger being set</param>
        public static void SetLogger(ILogger logger, LogLevel logLevel = LogLevel.Debug) {
            // Calling SetLogger without a level resets the threshold to Debug, which drops Trace
            // messages.
            LogLevel = logLevel;
            // A null logger becomes NoLog, so Instance never returns null after this call.
            _instance = logger ?? new NoLog();
        }

        public static void Debug(string message, LogLevel contextLogLevel = LogLevel.Debug, string tag = "") {
            // Example: global Warn (2) drops Debug (3) messages; context NoLog (0) drops every
            // level.
            if (LogLevel < LogLevel.Debug || contextLogLevel < LogLevel.Debug) return;
            Instance.Debug(message, tag);
        }

        public static void Warn(string message, LogLevel contextLogLevel = LogLevel.Warn, string tag = "") {
            if (LogLevel < LogLevel.Warn || contextLogLevel < LogLevel.Warn) return;
            Instance.Warn(message, tag); 
        }

        public static void Error(string message, LogLevel contextLogLevel = LogLevel.Error, string tag = "") {
            if (LogLevel < LogLevel.Error || contextLogLevel < LogLevel.Error) return;
            Instance.Error(message, tag);
        }

        public static void Trace(string message, LogLevel contextLogLevel = LogLevel.Trace, string tag = "") {
            if (LogLevel < LogLevel.Trace || contextLogLevel < LogLevel.Trace) return;
            Instance.Trace(message, tag);
        }
    }

}
