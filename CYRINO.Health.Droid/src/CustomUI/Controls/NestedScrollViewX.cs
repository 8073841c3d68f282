/*
 * Plain NestedScrollView subclass that adds no behavior; it registers the Java name
 * common.NestedScrollViewX so layouts can use that tag, and every constructor only forwards to the
 * base.
 */
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Util;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.NestedScrollViewX")]
	public class NestedScrollViewX : NestedScrollView
	{
        protected NestedScrollViewX(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public NestedScrollViewX(Context context)
			: base(context)
		{
		}

		public NestedScrollViewX(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		public NestedScrollViewX(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
		}
	}
}
