using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    //https://stackoverflow.com/questions/31196631/android-fitssystemwindowsframelayout-not-working-with-tablayout-and-softkeyboar/53061082#53061082
    [Register("common.FitsSystemWindowsFrameLayout")]
    public class FitsSystemWindowsFrameLayout : FrameLayout
    {

        public FitsSystemWindowsFrameLayout(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public FitsSystemWindowsFrameLayout(Context context)
            : base(context) { }

        public FitsSystemWindowsFrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs) { }

        public FitsSystemWindowsFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr) { }

        public FitsSystemWindowsFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { }


        private readonly Rect _windowInsets = new Rect();
        private readonly Rect _tempInsets = new Rect();

        protected override bool FitSystemWindows(Rect insets)
        {
            // Kept so children added later can still receive the window insets. Until the first
            // call, the rect is all zeros.
            _windowInsets.Set(insets);
            base.FitSystemWindows(insets);
            return false; // Let the window continue to apply these insets.
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);

            // Note that because this view is the container and consumes its insets to avoid
            // passing them down to its children, re-dispatch the stashed window insets to
            // the children to compensate since some of them need those insets.
            _tempInsets.Set(_windowInsets);
            // A copy is passed in case the base call adjusts the rect. _windowInsets then keeps
            // the original values for every later AddView.
            base.FitSystemWindows(_tempInsets);
        }
    }
}
