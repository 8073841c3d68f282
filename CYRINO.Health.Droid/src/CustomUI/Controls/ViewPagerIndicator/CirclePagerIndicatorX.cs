/*
 * Keeps the indicator in step with one pager by registering itself as that pager's page-change
 * listener. It calls Invalidate on every scroll, selection and data change, so it is redrawn. It
 * then passes each scroll and selection event on to the single listener set through
 * SetOnPageChangeListener. SetViewPager must run before SetCurrentItem, which writes to the pager
 * directly.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace CYRINO.Health.Droid.CustomUI.Controls.ViewPagerIndicator
{
    /// <summary>
    /// The dot indicator base: it listens to the bound pager's page changes, redraws on them and
    /// forwards them to the listener set on it.
    /// </summary>
    public class CirclePagerIndicatorX : View, IPageIndicator
    {
        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;

        public CirclePagerIndicatorX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public void SetViewPager(ViewPager view)
        {
            // Returning early for the same pager keeps the indicator from being added twice as its
            // listener. Any previous pager is detached first, and the new one must not be null.
            if (_viewPager == view)
                return;
            _viewPager?.RemoveOnPageChangeListener(this);
            _viewPager = view;
            _viewPager.AddOnPageChangeListener(this);
            Invalidate();
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            SetCurrentItem(initialPosition);
        }

        public void SetCurrentItem(int item)
        {
            _viewPager.CurrentItem = item;
            Invalidate();
        }

        /// <summary>
        /// A new listener replaces the old one; null stops forwarding.
        /// </summary>
        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => _listener = listener;

        public void NotifyDataSetChanged() => Invalidate();

        public void OnPageScrollStateChanged(int state) => _listener?.OnPageScrollStateChanged(state);

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            Invalidate();
            _listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        public void OnPageSelected(int position)
        {
            Invalidate();
            _listener?.OnPageSelected(position);
        }
    }
}
