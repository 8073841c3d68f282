// Stands in for Android.Support.Design.Internal's bottom navigation menu and item views.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.Design.Internal
{
    public class BottomNavigationMenuView : Android.Widget.FrameLayout
    {
        public BottomNavigationMenuView(Context context) : base(context) { }
        public void UpdateMenuView() { }
    }

    public class BottomNavigationItemView : Android.Widget.FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context) { }
        public IMenuItem ItemData { get; set; }
        /// <summary>
        /// Both setters do nothing here; the real item changes its appearance.
        /// </summary>
        public void SetShiftingMode(bool enabled) { }
        public void SetChecked(bool @checked) { }
    }
}
