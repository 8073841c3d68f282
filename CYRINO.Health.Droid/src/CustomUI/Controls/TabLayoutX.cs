/*
 * A TabLayout registered under a Java name so layouts can refer to it. Every constructor forwards
 * to the base class and adds no behavior.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.TabLayoutX")]
    public class TabLayoutX : TabLayout
    {
        /// <summary>
        /// Lets the runtime wrap an existing Java instance instead of creating a new one.
        /// </summary>
        public TabLayoutX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public TabLayoutX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public TabLayoutX(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TabLayoutX(Context context) : base(context) { }
    }
}
