// Stands in for Android.Media: MediaPlayer's callbacks and the AudioManager, whose volume and focus are kept.
using System;
using Android.Runtime;

namespace Android.Media
{
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }

    public enum AudioFocus { Gain = 1, GainTransient = 2, GainTransientMayDuck = 3, Loss = -1, LossTransient = -2, LossTransientCanDuck = -3 }

    public enum AudioFocusRequest { Failed = 0, Granted = 1 }

    [Flags]
    public enum VolumeNotificationFlags { ShowUi = 1, PlaySound = 4 }

    public class MediaPlayer : Java.Lang.Object
    {
        public int CurrentPosition { get; private set; }
        public interface IOnCompletionListener : IJavaObject { void OnCompletion(MediaPlayer mp); }
        public interface IOnErrorListener : IJavaObject { bool OnError(MediaPlayer mp, MediaError what, int extra); }
        public interface IOnInfoListener : IJavaObject { bool OnInfo(MediaPlayer mp, MediaInfo what, int extra); }
        public interface IOnPreparedListener : IJavaObject { void OnPrepared(MediaPlayer mp); }

        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(bool handled, MediaPlayer mp, MediaError what, int extra) { Handled = handled; Mp = mp; What = what; Extra = extra; }
            public bool Handled { get; set; }
            public MediaPlayer Mp { get; }
            public MediaError What { get; }
            public int Extra { get; }
        }

        public class InfoEventArgs : EventArgs
        {
            public InfoEventArgs(bool handled, MediaPlayer mp, MediaInfo what, int extra) { Handled = handled; Mp = mp; What = what; Extra = extra; }
            public bool Handled { get; set; }
            public MediaPlayer Mp { get; }
            public MediaInfo What { get; }
            public int Extra { get; }
        }
    }

    public enum MediaError { Unknown = 1, ServerDied = 100, Io = -1004, Malformed = -1007, Unsupported = -1010, TimedOut = -110 }

    public enum MediaInfo { Unknown = 1, VideoRenderingStart = 3, BufferingStart = 701, BufferingEnd = 702 }

    public class AudioManager : Java.Lang.Object
    {
        /// <summary>
        /// The starting volumes are fixed here; a real AudioManager reports the device's current
        /// levels.
        /// </summary>
        readonly int[] volumes = { 5, 7, 7, 11, 7, 7 };

        public int GetStreamVolume(Stream streamType) => volumes[(int)streamType];
        /// <summary>
        /// The flags are ignored, so no volume panel is shown and no sound plays.
        /// </summary>
        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags) => volumes[(int)streamType] = index;
        /// <summary>
        /// Focus is always granted and the listener is never called, while Android can refuse focus
        /// and later reports its loss to the listener.
        /// </summary>
        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint) => AudioFocusRequest.Granted;
        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l) => AudioFocusRequest.Granted;

        public interface IOnAudioFocusChangeListener : IJavaObject
        {
            void OnAudioFocusChange(AudioFocus focusChange);
        }
    }
}
