/*
 * Abstracts opening a video URL in a native player, tagged with a screen name and a save-position
 * flag.
 */
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Interfaces
{
    public interface INativeVideoPlayerOpener
    {
        void Open(string url, bool isSavePositionNeeded, ScreenName screenName);
    }
}
