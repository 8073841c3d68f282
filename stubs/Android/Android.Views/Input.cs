// Stands in for Android.Views.MotionEvent, ViewTreeObserver, GestureDetector, ViewConfiguration,
// ViewAnimationUtils and the system UI flags: touches are events the host can make; the tree observer
// keeps its listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255, Pointer1Down = 5, Pointer1Up = 6, Pointer2Down = 261, Pointer2Up = 262, Pointer = 5 }

    [Flags]
    public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, Immersive = 2048, ImmersiveSticky = 4096 }

    [Flags]
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; }

        public MotionEventActions Action { get; private set; }
        /// <summary>
        /// Action is returned unmasked, so Pointer2Down (261) stays 261; Android masks it with 255
        /// to give PointerDown (5).
        /// </summary>
        public MotionEventActions ActionMasked => Action;
        public float X { get; private set; }
        public float Y { get; private set; }
        public float GetX() => X;
        public float GetY() => Y;
        /// <summary>
        /// Only one pointer exists here, so every index gives the same coordinates.
        /// </summary>
        public float GetX(int pointerIndex) => X;
        public float GetY(int pointerIndex) => Y;
        public void SetAction(MotionEventActions action) => Action = action;
        public void OffsetLocation(float deltaX, float deltaY) { X += deltaX; Y += deltaY; }
        public void Recycle() { }

        public static MotionEvent Obtain(MotionEvent other) => new MotionEvent(other.Action, other.X, other.Y);
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action, x, y);
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> layoutListeners = new List<IOnGlobalLayoutListener>();
        /// <summary>
        /// Nothing here calls these listeners back, unlike Android, which calls them after each
        /// layout pass and scroll.
        /// </summary>
        readonly List<IOnScrollChangedListener> scrollListeners = new List<IOnScrollChangedListener>();

        public bool IsAlive => true;
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => layoutListeners.Add(listener);
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => layoutListeners.Remove(listener);
        public void AddOnScrollChangedListener(IOnScrollChangedListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollChangedListener(IOnScrollChangedListener listener) => scrollListeners.Remove(listener);

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }

        public interface IOnScrollChangedListener : IJavaObject
        {
            void OnScrollChanged();
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        public GestureDetector(Context context, IOnGestureListener listener) { Listener = listener; }
        public GestureDetector(IOnGestureListener listener) { Listener = listener; }

        public IOnGestureListener Listener { get; }
        /// <summary>
        /// No gesture is detected and the listener is never called; Android reads the touches and
        /// calls it.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
        }
    }

    public class ViewConfiguration : Java.Lang.Object
    {
        public static ViewConfiguration Get(Context context) => new ViewConfiguration();
        public int ScaledTouchSlop => 8;
    }

    public static class ViewAnimationUtils
    {
        /// <summary>
        /// Only a float animator from start to end radius; nothing clips the view.
        /// </summary>
        public static Android.Animation.Animator CreateCircularReveal(View view, int centerX, int centerY, float startRadius, float endRadius) =>
            Android.Animation.ValueAnimator.OfFloat(startRadius, endRadius);
    }
}
