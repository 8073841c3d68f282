// Stands in for Android.Animation (Animator, ValueAnimator, ObjectAnimator, AnimatorSet, evaluators):
// nothing is drawn, so an animation started ends on the next turn of the main loop, after its start
// delay, with its last value set on the target property and its listeners told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.OS;
using Android.Runtime;
using Android.Views.Animations;

namespace Android.Animation
{
    /// <summary>
    /// Unlike Android, no frames run. Start posts a single end to the main looper after StartDelay
    /// alone, ignoring Duration, the interpolator, RepeatCount and RepeatMode, so an animator set
    /// to repeat forever still ends. End sets only the last value through Finish and then tells the
    /// listeners, so no update listener sees an in-between value. ObjectAnimator sets its target
    /// through .NET reflection. AnimatorSet starts and ends its children together, whatever order
    /// its Builder was given.
    /// </summary>
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        public virtual long StartDelay { get; set; }
        public abstract long Duration { get; }
        public abstract Animator SetDuration(long duration);
        public bool IsPaused { get; private set; }
        /// <summary>
        /// Pause only sets IsPaused and the end posted by Start still runs, whereas Android holds a
        /// paused animator until Resume.
        /// </summary>
        public void Pause() => IsPaused = true;
        public void Resume() => IsPaused = false;
        public bool IsRunning { get; private set; }
        public bool IsStarted => IsRunning;
        public ITimeInterpolator Interpolator { get; private set; }
        public virtual void SetInterpolator(ITimeInterpolator value) => Interpolator = value;
        public void AddListener(IAnimatorListener listener) => listeners.Add(listener);
        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);
        public void RemoveAllListeners() => listeners.Clear();

        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;

        public virtual void Start()
        {
            IsRunning = true;
            AnimationStart?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
            Handler.Main.PostDelayed(() => { if (IsRunning) End(); }, StartDelay);
        }

        public virtual void End()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            Finish();
            AnimationEnd?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
        }

        public virtual void Cancel()
        {
            if (!IsRunning)
                return;
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray()) l.OnAnimationCancel(this);
            End();
        }

        // Sets the animation's last values.
        internal abstract void Finish();

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
            void OnAnimationRepeat(Animator animation);
        }
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationStart(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
    }

    public interface ITimeInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    public interface ITypeEvaluator : IJavaObject
    {
        Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue);
    }

    public class IntEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        public virtual Java.Lang.Integer Evaluate(float fraction, Java.Lang.Integer startValue, Java.Lang.Integer endValue) =>
            new Java.Lang.Integer((int)((int)startValue + fraction * ((int)endValue - (int)startValue)));

        Java.Lang.Object ITypeEvaluator.Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue) =>
            Evaluate(fraction, new Java.Lang.Integer((int)startValue), new Java.Lang.Integer((int)endValue));
    }

    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        /// <summary>
        /// Android blends each colour channel by the fraction. This stub returns the start colour
        /// below 1 and the end colour at 1.
        /// </summary>
        public virtual Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue) => fraction < 1 ? startValue : endValue;
    }

    public class ValueAnimator : Animator
    {
        long duration = 300;
        object[] values = new object[0];
        ITypeEvaluator evaluator;
        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();

        public override long Duration => duration;
        public override Animator SetDuration(long value) { duration = value; return this; }
        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;
        public Java.Lang.Object AnimatedValue { get; private set; }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => updateListeners.Add(listener);
        public event EventHandler<AnimatorUpdateEventArgs> Update;

        internal void SetValues(params object[] v) => values = v;

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { values = values.Cast<object>().ToArray() };

        public static ValueAnimator OfObject(ITypeEvaluator evaluator, params Java.Lang.Object[] values) =>
            new ValueAnimator { evaluator = evaluator, values = values.Cast<object>().ToArray() };

        internal override void Finish()
        {
            if (values.Length == 0)
                return;
            var last = values[values.Length - 1];
            AnimatedValue = evaluator != null && values.Length > 1
                ? evaluator.Evaluate(1f, (Java.Lang.Object)values[0], (Java.Lang.Object)last)
                : last is Java.Lang.Object o ? o : Box(last);
            Apply(AnimatedValue);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
        }

        static Java.Lang.Object Box(object value) => value is int i ? (Java.Lang.Object)i : value is float f ? (Java.Lang.Object)f : null;

        internal virtual void Apply(Java.Lang.Object value) { }

        public interface IAnimatorUpdateListener : IJavaObject
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        object target;
        string propertyName;


        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            Of(target, propertyName, values.Cast<object>().ToArray());

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) =>
            Of(target, propertyName, values.Cast<object>().ToArray());

        public static ObjectAnimator OfArgb(Java.Lang.Object target, string propertyName, params int[] values) =>
            Of(target, propertyName, values.Cast<object>().ToArray());

        static ObjectAnimator Of(object target, string propertyName, object[] values)
        {
            var animator = new ObjectAnimator { target = target, propertyName = propertyName };
            animator.SetValues(values);
            return animator;
        }

        // "alpha" sets the property Alpha, or else calls SetAlpha.
        internal override void Apply(Java.Lang.Object value)
        {
            var name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
            var raw = value?.Value;
            var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, To(raw, property.PropertyType));
                return;
            }
            var setter = target.GetType().GetMethods().FirstOrDefault(m => m.Name == "Set" + name && m.GetParameters().Length == 1);
            setter?.Invoke(target, new[] { To(raw, setter.GetParameters()[0].ParameterType) });
        }

        // A colour animated by OfArgb is an int, set where the view takes a Color.
        static object To(object raw, Type type) => raw is int argb && type == typeof(Android.Graphics.Color) ? new Android.Graphics.Color(argb) : Convert.ChangeType(raw, type);
    }

    public sealed class AnimatorSet : Animator
    {
        readonly List<Animator> animators = new List<Animator>();
        long duration = -1;

        public override long Duration => duration;
        /// <summary>
        /// Unlike Android, a duration set on the set is not passed down to its children.
        /// </summary>
        public override Animator SetDuration(long value) { duration = value; return this; }
        // The set ends after the latest start delay among its animations.
        public override long StartDelay { get => animators.Select(a => a.StartDelay).Append(base.StartDelay).Max(); set => base.StartDelay = value; }
        public void PlayTogether(params Animator[] items) => animators.AddRange(items);
        public Builder Play(Animator anim) { animators.Add(anim); return new Builder(this); }

        internal override void Finish()
        {
            foreach (var a in animators)
                a.End();
        }

        public override void Start()
        {
            foreach (var a in animators)
                a.Start();
            base.Start();
        }

        public sealed class Builder : Java.Lang.Object
        {
            readonly AnimatorSet set;
            internal Builder(AnimatorSet set) { this.set = set; }
            public Builder With(Animator anim) { set.animators.Add(anim); return this; }
            public Builder Before(Animator anim) { set.animators.Add(anim); return this; }
            public Builder After(Animator anim) { set.animators.Add(anim); return this; }
            /// <summary>
            /// The delay is ignored here, unlike Android, which starts the Play animation after
            /// that delay.
            /// </summary>
            public Builder After(long delay) => this;
        }
    }
}
