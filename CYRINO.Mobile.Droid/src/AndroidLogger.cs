/*
 * Writes messages to the Android log under a tag made of the app name and a level word, framing
 * each message between two separator lines.
 */
using System;
using System.Text;
using CYRINO.Mobile.Logging;
using Environment = System.Environment;

namespace CYRINO.Mobile.Droid
{
    public class AndroidLogger : ILogger
    {
        private readonly string _separatorLine;
        private readonly string _appName;

        public AndroidLogger(string appName)
        {
            _appName = appName;
            // 130 dashes, built once and reused for every message.
            _separatorLine = new string('-', 130);
        }

        public void Debug(string message, string tag = "")
        {
            Android.Util.Log.Debug(
                $"{_appName} DEBUG",
                GetFormattedMessage(message));
        }

        public void Warn(string message, string tag = "")
        {
            Android.Util.Log.Warn(
                $"{_appName} WARN",
                GetFormattedMessage(message));
        }

        public void Error(string message, string tag = "")
        {
            Android.Util.Log.Error(
                $"{_appName} ERROR",
                GetFormattedMessage(message));
        }

        /// <summary>
        /// Trace messages go to the log at Info priority and are distinguished from other Info
        /// output only by the TRACE tag.
        /// </summary>
        public void Trace(string message, string tag = "")
        {
            Android.Util.Log.Info(
                $"{_appName} TRACE",
                GetFormattedMessage(message));
        }

        /// <summary>
        /// For the message "hi", the result is three lines: 130 dashes, then hi, then 130 dashes,
        /// with no newline after the last line.
        /// </summary>
        private string GetFormattedMessage(string message)
        {
            var messageBuilder = new StringBuilder();
            messageBuilder.Append(this._separatorLine + Environment.NewLine);
            messageBuilder.Append(message + Environment.NewLine);
            messageBuilder.Append(this._separatorLine);

            return messageBuilder.ToString();
        }
    }
}
