/*
 * A video view that raises events after the base playback calls run: pause with the position at
 * that moment, resume for both Resume and Start, and seek with the requested position. Listeners
 * can follow playback state without polling the player.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platform.Core;
using System;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.VideoViewX")]
    public class VideoViewX : VideoView
    {
        public VideoViewX(Context context) : base(context) { }

        public VideoViewX(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public VideoViewX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public VideoViewX(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected VideoViewX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<MvxValueEventArgs<int>> OnPaused;
        public event EventHandler OnResumed;
        public event EventHandler<MvxValueEventArgs<int>> OnPositionChanged;

        public override void Pause()
        {
            base.Pause();
            // The position is read after the base pause, so it is where playback stopped.
            OnPaused?.Raise(this, CurrentPosition);
        }

        public override void Resume()
        {
            base.Resume();
            OnResumed?.Raise(this);
        }

        public override void Start()
        {
            base.Start();
            // Start raises the same event as Resume, so listeners see one "playing" signal for
            // both.
            OnResumed?.Raise(this);
        }

        public override void SeekTo(int msec)
        {
            base.SeekTo(msec);
            // Reports the requested milliseconds, not a position read back from the player after
            // seeking.
            OnPositionChanged?.Raise(this, msec);
        }
    }
}
