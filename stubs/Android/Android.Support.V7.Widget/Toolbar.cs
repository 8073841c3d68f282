// Stands in for Android.Support.V7.Widget.Toolbar: keeps its title and navigation icon.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { Title = Attributes.Text(Context, attrs, "title"); }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Java.Lang.ICharSequence TitleFormatted { get; set; }
        public string Title { get => TitleFormatted?.ToString(); set => TitleFormatted = value == null ? null : new Java.Lang.String(value); }
        public Android.Graphics.Drawables.Drawable NavigationIcon { get; set; }
        public string Subtitle { get; set; }

        public void SetNavigationIcon(int resId) => NavigationIcon = Context.Resources.GetDrawable(resId);
        public void SetNavigationIcon(Android.Graphics.Drawables.Drawable icon) => NavigationIcon = icon;
        /// <summary>
        /// Ignored in this stub; the support toolbar recolours its title text.
        /// </summary>
        public void SetTitleTextColor(Android.Graphics.Color color) { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }
}
