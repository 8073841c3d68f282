/*
 * Shows a buffering indicator view while the media player buffers. It hides the indicator when
 * buffering ends or the first video frame renders, and leaves other info codes unhandled.
 */
using Android.Media;
using Android.Views;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using System;

namespace CYRINO.Health.Droid.Views.Video.Listeners
{
    internal class OnInfoListener : Java.Lang.Object, MediaPlayer.IOnInfoListener
    {
        private View _progressBar;

        public OnInfoListener(View progressBar)
        {
            _progressBar = progressBar;
        }

        public bool OnInfo(MediaPlayer mp, MediaInfo what, int extra)
        {
            Logger.Debug($"OnInfo {what}", LogLevel.Off, "");
            // BufferingEnd and VideoRenderingStart both hide the indicator, so it also disappears
            // when playback begins without a buffering pair.
            switch (what)
            {
                case MediaInfo.BufferingStart:
                    _progressBar.Visibility = ViewStates.Visible;
                    return true;
                case MediaInfo.BufferingEnd:
                    _progressBar.Visibility = ViewStates.Gone;
                    return true;
                case MediaInfo.VideoRenderingStart:
                    _progressBar.Visibility = ViewStates.Gone;
                    return true;
            }

            // Returning false reports the info code as not handled by this listener.
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Releases the view reference on dispose so the listener no longer holds the
                // indicator.
                _progressBar = null;
            }
        }
    }
}
