// Stands in for Android.Views.Animations (Animation and its kinds, Transformation, interpolators): a view
// animation started ends on the next turn of the main loop, after its last step has been applied.
using System;
using Android.Animation;
using Android.OS;
using Android.Runtime;

namespace Android.Views.Animations
{
    public interface IInterpolator : ITimeInterpolator
    {
    }

    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        /// <summary>
        /// Every interpolator here returns its input, so none bends the timing as Android's
        /// accelerate, overshoot and other curves do.
        /// </summary>
        public virtual float GetInterpolation(float input) => input;
    }

    public class LinearInterpolator : BaseInterpolator { }
    public class AccelerateInterpolator : BaseInterpolator { }
    public class DecelerateInterpolator : BaseInterpolator { }
    public class AccelerateDecelerateInterpolator : BaseInterpolator { }
    public class OvershootInterpolator : BaseInterpolator { }
    public class AnticipateInterpolator : BaseInterpolator { }

    public class Transformation : Java.Lang.Object
    {
        public float Alpha { get; set; } = 1;
    }

    public abstract class Animation : Java.Lang.Object
    {
        View view;

        protected Animation() { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public bool HasEnded { get; private set; }
        public IInterpolator Interpolator { get; private set; }
        public void SetInterpolator(IInterpolator value) => Interpolator = value;
        public virtual bool WillChangeBounds() => true;
        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run(View target)
        {
            view = target;
            HasEnded = false;
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            // Duration is ignored: the animation ends on the next main-loop turn, where Android
            // runs it for Duration milliseconds.
            Handler.Main.Post(Finish);
        }

        internal void Finish()
        {
            if (HasEnded)
                return;
            HasEnded = true;
            var t = new Transformation();
            ApplyTransformation(1f, t);
            // FillAfter here sets the view's Alpha property; on Android the transformation only
            // alters drawing and leaves Alpha as it was.
            if (FillAfter && view != null)
                view.Alpha = t.Alpha;
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public void Cancel() => Finish();

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        readonly float to;
        public AlphaAnimation(float fromAlpha, float toAlpha) { to = toAlpha; }
        protected override void ApplyTransformation(float interpolatedTime, Transformation t) => t.Alpha = to;
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }
}
