namespace CYRINO.Mobile.Logging {
    /// <summary>
    /// Ordered by detail; Logger compares the numbers, so a higher value lets more messages
    /// through.
    /// </summary>
    public enum LogLevel {
        NoLog = 0,
        Error = 1,
        Warn = 2,
        Debug = 3,
        Trace = 4,
        // Other names the callers use for these levels.
        None = NoLog,
        Off = NoLog,
        Fatal = Error,
        Critical = Error,
        Warning = Warn,
        DEBUG = Debug,
        Info = Trace,
        High = Trace,
        Verbose = Trace
    }
}
