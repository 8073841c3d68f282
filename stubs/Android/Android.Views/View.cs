// Stands in for Android.Views.View: a view that keeps its state (id, visibility, enabled, tag, layout
// parameters, listeners) and runs its click and focus handlers; nothing is measured or drawn.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        Context context;

        public View(Context context) { this.context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { Attributes.Apply(this, attrs); }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context => context ?? Android.App.Application.Context;
        /// <summary>
        /// Ids start at 0 here, not at Android's NO_ID (-1), so FindViewById(0) finds a view that
        /// was never given an id.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual float Alpha { get; set; } = 1;
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public bool IsAttachedToWindow { get; private set; }
        public bool IsInEditMode => false;
        /// <summary>
        /// A visible view with no parent counts as shown here; Android also needs it attached to a
        /// window.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || (Parent as View)?.IsShown != false);
        public bool HasFocus { get; private set; }
        public Android.Content.Res.Resources Resources => Context.Resources;

        public virtual void SetEnabled(bool enabled) => Enabled = enabled;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public IOnFocusChangeListener OnFocusChangeListener { get; set; }
        // One listener slot, as on Android: the FocusChange event rides on it, so setting the listener drops the event's handlers.
        public void SetOnFocusChangeListener(IOnFocusChangeListener listener) { OnFocusChangeListener = listener; FocusChange = null; }
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public virtual bool PerformClick()
        {
            var any = Click != null;
            Click?.Invoke(this, EventArgs.Empty);
            return any;
        }

        public virtual bool RequestFocus()
        {
            // Focus is taken even by a view that is not focusable, hidden or disabled, and no
            // other view loses it; Android refuses such views and keeps one focused view per
            // window.
            if (!HasFocus)
            {
                HasFocus = true;
                OnFocusChangeListener?.OnFocusChange(this, true);
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }
            return true;
        }

        public virtual void ClearFocus()
        {
            if (HasFocus)
            {
                HasFocus = false;
                OnFocusChangeListener?.OnFocusChange(this, false);
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public View FindViewById(int id) => FindViewTraversal(id);
        protected internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        public View RootView => Parent is View parent ? parent.RootView : this;

        public bool Post(Action action) => Handler.Main.Post(action);
        public bool PostDelayed(Action action, long delayMillis) => Handler.Main.PostDelayed(action, delayMillis);

        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public Android.Views.Animations.Animation Animation { get; private set; }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation.Run(this);
        }

        public void ClearAnimation()
        {
            Animation?.Finish();
            Animation = null;
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public virtual void Invalidate() { }
        public virtual void RequestLayout() { }

        // Nothing is laid out: a view is as big as exact layout parameters say, or its parent (the screen) when
        // it matches its parent, or as Measure and SetMeasuredDimension made it.
        int measuredWidth = -1, measuredHeight = -1;
        public int MeasuredWidth => measuredWidth >= 0 ? measuredWidth : Size(LayoutParameters?.Width, p => p.Width, Context.Resources.DisplayMetrics.WidthPixels);
        public int MeasuredHeight => measuredHeight >= 0 ? measuredHeight : Size(LayoutParameters?.Height, p => p.Height, Context.Resources.DisplayMetrics.HeightPixels);
        public int Width => MeasuredWidth;
        public int Height => MeasuredHeight;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right => Left + Width;
        public int Bottom => Top + Height;

        int Size(int? spec, Func<View, int> parentSize, int screen) =>
            spec > 0 ? spec.Value : spec == ViewGroup.LayoutParams.MatchParent ? (Parent is View p ? parentSize(p) : screen) : 0;

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        /// <summary>
        /// An unspecified spec measures as its size bits here; Android's default gives the
        /// suggested minimum size for it.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { this.measuredWidth = measuredWidth; this.measuredHeight = measuredHeight; }
        // An unspecified spec gives the size asked; at-most and exact specs give the spec's size.
        public static int GetDefaultSize(int size, int measureSpec) => (measureSpec & unchecked((int)0xC0000000)) == 0 ? size : MeasureSpec.GetSize(measureSpec);
        protected virtual int SuggestedMinimumWidth => 0;
        protected virtual int SuggestedMinimumHeight => 0;
        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }
        public virtual void Draw(Android.Graphics.Canvas canvas) => OnDraw(canvas);
        public virtual void OnDrawForeground(Android.Graphics.Canvas canvas) { }
        protected virtual bool FitSystemWindows(Android.Graphics.Rect insets) => false;
        protected virtual IParcelable OnSaveInstanceState() => null;
        protected virtual void OnRestoreInstanceState(IParcelable state) { }
        protected virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        /// <summary>
        /// Only the view's own Left and Top; Android adds the offsets of every parent and the
        /// window.
        /// </summary>
        public void GetLocationOnScreen(int[] location) { location[0] = Left; location[1] = Top; }
        /// <summary>
        /// The whole screen, where Android leaves out the status bar and other system decorations.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Android.Graphics.Rect outRect) => outRect.Set(0, 0, Context.Resources.DisplayMetrics.WidthPixels, Context.Resources.DisplayMetrics.HeightPixels);
        public int ScrollY { get; set; }
        public virtual bool CanScrollVertically(int direction) => false;
        public virtual bool NestedScrollingEnabled { get; set; }
        public virtual bool StartNestedScroll(ScrollAxis axes) => false;
        public virtual void StopNestedScroll() { }
        public virtual bool HasNestedScrollingParent => false;
        public virtual bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public virtual bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public virtual bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public virtual bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public string TransitionName { get; set; }
        public bool Pressed { get; set; }
        public bool LongClickable { get; set; }
        /// <summary>
        /// The whole view is reported, where Android clips it by its parents.
        /// </summary>
        public bool GetLocalVisibleRect(Android.Graphics.Rect r) { r.Set(0, 0, Width, Height); return IsShown; }
        /// <summary>
        /// A new blank bitmap, at least 1 x 1, on each call; nothing is drawn into it, unlike
        /// Android, which renders the view.
        /// </summary>
        public Android.Graphics.Bitmap GetDrawingCache(bool autoScale) => Android.Graphics.Bitmap.Of(Math.Max(1, Width), Math.Max(1, Height));
        public bool FocusableInTouchMode { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public IBinder WindowToken => IsAttachedToWindow ? windowToken : null;
        readonly IBinder windowToken = new Binder();
        public ViewTreeObserver ViewTreeObserver => RootView == this ? (treeObserver ?? (treeObserver = new ViewTreeObserver())) : RootView.ViewTreeObserver;
        ViewTreeObserver treeObserver;

        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new Android.Graphics.Drawables.ColorDrawable(color);
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background) => Background = background;

        public StatusBarVisibility SystemUiVisibility
        {
            get => systemUiVisibility;
            set
            {
                systemUiVisibility = value;
                // Handlers run on every set, even with an unchanged value; Android calls them only
                // when the system bars change.
                SystemUiVisibilityChange?.Invoke(this, new SystemUiVisibilityChangeEventArgs(value));
            }
        }

        StatusBarVisibility systemUiVisibility;
        public event EventHandler<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler<TouchEventArgs> Touch;
        IOnTouchListener touchListener;
        public void SetOnTouchListener(IOnTouchListener listener) => touchListener = listener;
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        // A touch the host makes: the touch listener and Touch handlers first, then the view itself.
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            // The listener runs here even on a disabled view, which Android skips, and it runs
            // alongside Touch handlers, where on Android the Touch event takes the one listener
            // slot.
            if (touchListener != null && touchListener.OnTouch(this, e))
                return true;
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class SystemUiVisibilityChangeEventArgs : EventArgs
        {
            public SystemUiVisibilityChangeEventArgs(StatusBarVisibility visibility) { Visibility = visibility; }
            public StatusBarVisibility Visibility { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
        }

        internal void DispatchAttached()
        {
            if (IsAttachedToWindow)
                return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            (this as ViewGroup)?.ForEachChild(c => c.DispatchAttached());
        }

        internal void DispatchDetached()
        {
            if (!IsAttachedToWindow)
                return;
            (this as ViewGroup)?.ForEachChild(c => c.DispatchDetached());
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
        }

        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        public virtual void OnStartTemporaryDetach() { }
        public virtual void OnFinishTemporaryDetach() { }
        protected internal virtual void OnFinishInflate() { }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }
}
