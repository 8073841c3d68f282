/*
 * Builds a multi-line diagnostic text for an exception, covering its type, calling member, file,
 * line, message and stack trace. HandleException writes that text to Logger.Error.
 */
using CYRINO.Mobile.Util;
using System;
using System.Runtime.CompilerServices;

namespace CYRINO.Health.Core.Extensions
{
    public static class ExceptionExtension
    {

        /// <summary>
        /// The Caller* attributes capture the calling site, so the member, file and line describe
        /// where TraceMessage was called, not where the exception was thrown.
        /// </summary>
        public static string TraceMessage(this Exception e, string message = "none",
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0) {

            var output = $" Error: {e.GetType().FullName}, \n Method: {memberName}\n";
            
            output += $" Source file path: {sourceFilePath} \n {e.Message} \n Line: {sourceLineNumber}\n";
            
            output += $" Additional info: {message}. StackTrace {e.StackTrace}";

            return output;

        }

        /// <summary>
        /// Every branch calls TraceMessage the same way, so all exception types are logged alike.
        /// Because the call happens here, the recorded member and line point into HandleException
        /// itself.
        /// </summary>
        public static void HandleException(this Exception ex)
        {
            var message = string.Empty;

            if (ex is NullReferenceException)
            {
                message = ex.TraceMessage();
            }
            else if (ex is ArgumentNullException)
            {
                message = ex.TraceMessage();
            }
            else if (ex is ArgumentException)
            {
                message = ex.TraceMessage();
            }
            else if (ex is FormatException)
            {
                message = ex.TraceMessage();
            }
            else
            {
                message = ex.TraceMessage();
            }

            Logger.Error(message);
        }
    }
}
