// Stands in for Android.Support.V4.Widget (DrawerLayout, NestedScrollView, SwipeRefreshLayout): groups that
// keep their state (drawer open and lock mode, refreshing) and tell their listeners.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1;
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        bool open;

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int LockMode { get; private set; }
        public void SetDrawerLockMode(int lockMode) => LockMode = lockMode;
        /// <summary>
        /// Gravity is ignored here: one open flag and one lock mode stand for every drawer, where
        /// DrawerLayout keeps them per edge.
        /// </summary>
        public int GetDrawerLockMode(int edgeGravity) => LockMode;
        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);
        public bool IsDrawerOpen(int gravity) => open;
        public void OpenDrawer(int gravity) => SetOpen(true);
        public void CloseDrawer(int gravity) => SetOpen(false);
        public void CloseDrawers() => SetOpen(false);

        void SetOpen(bool value)
        {
            if (open == value)
                return;
            open = value;
            // The last child stands for the drawer, and no slide or state-change callbacks are
            // sent, unlike DrawerLayout, which finds the drawer by gravity.
            var drawer = GetChildAt(ChildCount - 1);
            foreach (var l in listeners.ToArray())
                if (value) l.OnDrawerOpened(drawer); else l.OnDrawerClosed(drawer);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetColorSchemeColors(params int[] colors) { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }
}
