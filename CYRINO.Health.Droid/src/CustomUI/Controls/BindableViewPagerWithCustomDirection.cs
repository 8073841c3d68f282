using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// A bindable pager whose swipes can be turned off for each direction. Pages set from code
    /// still change.
    /// </summary>
    [Register("common.BindableViewPagerWithCustomDirection")]
    public class BindableViewPagerWithCustomDirection : BindableViewPager
    {
        private float _downX;

        public BindableViewPagerWithCustomDirection(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A right-to-left swipe goes to the next page.
        /// </summary>
        public bool IsRightToLeftDirectionEnabled { get; set; } = true;

        /// <summary>
        /// A left-to-right swipe goes to the previous page.
        /// </summary>
        public bool IsLeftToRightDirectionEnabled { get; set; } = true;

        public override bool OnInterceptTouchEvent(MotionEvent ev) => IsSwipeAllowed(ev) && base.OnInterceptTouchEvent(ev);

        public override bool OnTouchEvent(MotionEvent e) => IsSwipeAllowed(e) && base.OnTouchEvent(e);

        private bool IsSwipeAllowed(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                _downX = e.GetX();
                return true;
            }

            if (e.Action != MotionEventActions.Move)
                return true;

            var diffX = e.GetX() - _downX;
            return diffX < 0 ? IsRightToLeftDirectionEnabled : diffX > 0 ? IsLeftToRightDirectionEnabled : true;
        }
    }
}
