/*
 * A ToggleButton registered under a Java name for use in layouts. Its five constructors forward to
 * the base class unchanged, including the handle constructor the runtime uses to wrap an existing
 * Java object.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.ToggleButtonX")]
    public class ToggleButtonX : ToggleButton
    {
        protected ToggleButtonX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ToggleButtonX(Context context) : base(context) { }

        public ToggleButtonX(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ToggleButtonX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ToggleButtonX(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }
}
