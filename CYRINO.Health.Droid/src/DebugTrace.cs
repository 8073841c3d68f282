using MvvmCross.Platform.Platform;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid
{
    /// <summary>
    /// Sends MvvmCross trace lines to the app's logger at the matching level.
    /// </summary>
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            switch (level)
            {
                case MvxTraceLevel.Error:
                    Logger.Error(message, tag: tag);
                    break;
                case MvxTraceLevel.Warning:
                    Logger.Warn(message, tag: tag);
                    break;
                default:
                    Logger.Debug(message, tag: tag);
                    break;
            }
        }
    }
}
