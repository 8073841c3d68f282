// Stands in for Android.Transitions and Android.Support.Transitions: transitions are kept on the fragment;
// nothing animates, so a delayed transition changes nothing and a shared element enter transition starts and
// ends as soon as its fragment transaction is done.
using Android.Runtime;
using Android.Views;

namespace Android.Transitions
{
    public enum TransitionOrdering { Together = 0, Sequential = 1 }

    public abstract class Transition : Java.Lang.Object
    {
        readonly System.Collections.Generic.List<ITransitionListener> listeners = new System.Collections.Generic.List<ITransitionListener>();

        public virtual Transition SetDuration(long duration) => this;
        public virtual Transition AddListener(ITransitionListener listener) { listeners.Add(listener); return this; }
        public virtual Transition RemoveListener(ITransitionListener listener) { listeners.Remove(listener); return this; }

        // Nothing animates: a transition that runs starts and ends at once.
        internal void Run()
        {
            foreach (var listener in listeners.ToArray())
                listener.OnTransitionStart(this);
            foreach (var listener in listeners.ToArray())
                listener.OnTransitionEnd(this);
        }
        public virtual Transition SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;

        public interface ITransitionListener : IJavaObject
        {
            void OnTransitionStart(Transition transition);
            void OnTransitionEnd(Transition transition);
            void OnTransitionCancel(Transition transition);
            void OnTransitionPause(Transition transition);
            void OnTransitionResume(Transition transition);
        }
    }

    public class TransitionSet : Transition
    {
        public TransitionSet SetOrdering(TransitionOrdering ordering) => this;
        public TransitionSet AddTransition(Transition transition) => this;
    }

    public class ChangeBounds : Transition { }
    public class ChangeTransform : Transition { }
    public class ChangeImageTransform : Transition { }
}

namespace Android.Support.Transitions
{
    public abstract class Transition : Java.Lang.Object
    {
        public virtual Transition SetDuration(long duration) => this;
    }

    public class Fade : Transition
    {
        public const int In = 1, Out = 2;
        public Fade(int fadingMode) { }
    }

    public static class TransitionManager
    {
        public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition) { }
    }
}
