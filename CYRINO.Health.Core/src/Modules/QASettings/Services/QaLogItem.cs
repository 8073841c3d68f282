/*
 * Holds one captured log entry for the QA log view; tag and creation time are fixed at
 * construction, and the time is local, not UTC.
 */
using System;
using CYRINO.Mobile.Logging;

namespace CYRINO.Health.Core.Modules.QASettings.Services
{
    public class QaLogItem
    {
        public string Message { get; set; }

        public LogLevel LogLevel { get; set; }

        public string Tag { get; private set; }

        public DateTime Date { get; private set; }

        public QaLogItem(string message, LogLevel logLevel, string tag)
        {
            Tag = tag;
            Message = message;
            LogLevel = logLevel;
            Date = DateTime.Now;
        }
    }
}
