// Stands in for Android.Views.Window and IWindowManager: the activity's decor view, whose content frame
// (Android.Resource.Id.Content) holds the content view; flags and modes are kept, not applied.
using System;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    [System.Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400, TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

    [System.Flags]
    public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 0x10, AdjustPan = 0x20, AdjustNothing = 0x30 }

    public enum WindowFeatures { NoTitle = 1 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// GetMetrics leaves the metrics untouched and the size is always 360 by 640 here; Android
        /// fills both from the real display.
        /// </summary>
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics) { }
        public void GetSize(Android.Graphics.Point outSize) { outSize.X = 360; outSize.Y = 640; }
        public int Width => 360;
        public int Height => 640;
    }

    public class Window : Java.Lang.Object
    {
        readonly FrameLayout decor;

        public Window(Context context)
        {
            decor = new FrameLayout(context);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(Content);
        }

        internal FrameLayout Content { get; }
        public View DecorView => decor;
        public View PeekDecorView() => decor;
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public IWindowManager WindowManager { get; } = new DefaultWindowManager();
        // With no view focused, Android gives the focus to the first view focusable in touch mode.
        public View CurrentFocus => Focused(decor, v => v.HasFocus) ?? Focused(decor, v => v.FocusableInTouchMode && v.RequestFocus());

        static View Focused(View view, Func<View, bool> test)
        {
            if (test(view))
                return view;
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                {
                    var found = Focused(group.GetChildAt(i), test);
                    if (found != null)
                        return found;
                }
            return null;
        }

        public View FindViewById(int id) => decor.FindViewById(id);
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        /// <summary>
        /// SetLayout and SetBackgroundDrawable do nothing here; Android resizes the window and sets
        /// its background.
        /// </summary>
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }

        internal void Attach() => decor.DispatchAttached();
        internal void Detach() => decor.DispatchDetached();

        class DefaultWindowManager : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }
}
