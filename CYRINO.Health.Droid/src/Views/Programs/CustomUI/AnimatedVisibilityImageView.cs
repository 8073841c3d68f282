/*
 * Image view that, when Animated is set, pops in with an overshooting scale animation each time it
 * becomes visible. Hiding it takes effect at once.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace CYRINO.Health.Droid.Views.Programs.CustomUI
{
    /// <summary>
    ///     Used for custom animation on visibility change
    ///     OnVisibilityChanged fires before the visibility animation so
    ///     we use a post method to ensure it happens after the bounce
    /// </summary>
    [Register("lt.program.droid.customui.AnimatedVisibilityImageView")]
    public class AnimatedVisibilityImageView : AppCompatImageView
    {
        public AnimatedVisibilityImageView(Context context) : base(context) => Initialize();

        public AnimatedVisibilityImageView(Context context, IAttributeSet attrs) : base(context, attrs) => Initialize();

        public AnimatedVisibilityImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Initialize();


        protected AnimatedVisibilityImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private void Initialize() { }

        /// <summary>
        /// This defaults to false, and then visibility changes behave as in a plain image view.
        /// </summary>
        public bool Animated { get; set; }

        public override ViewStates Visibility
        {
            get { return base.Visibility; }
            set
            {
                // Setting the current value again returns here, so a view that is already visible
                // is not animated again.
                if (base.Visibility == value) return;
                base.Visibility = value;
                if (Animated)
                {
                    // Post queues the animation to run after the current message, once the
                    // visibility change has been applied.
                    Post(() =>
                    {
                        AnimateVisibilityChange(value);
                    });
                }
            }
        }
        private void AnimateVisibilityChange(ViewStates visibility)
        {
            if (visibility == ViewStates.Visible)
            {
                // Both axes scale from 0 to 1 together over 200 ms. OvershootInterpolator lets the
                // scale pass 1 briefly before settling, which gives the bounce.
                var scaleXAnimator = Android.Animation.ObjectAnimator.OfFloat(this, "scaleX", 0.0f, 1.0f);
                var scaleYAnimator = Android.Animation.ObjectAnimator.OfFloat(this, "scaleY", 0.0f, 1.0f);
                var set = new Android.Animation.AnimatorSet();
                set.PlayTogether(scaleXAnimator, scaleYAnimator);
                set.SetInterpolator(new OvershootInterpolator());
                set.SetDuration(200);
                set.Start();
            }
        }
    }
}
