/*
 * Turns scrolling in several kinds of container into one ScrollDirectionChanged event carrying Up,
 * Down or None. Subscribe picks a mechanism from the container's runtime type. ScrollView,
 * NestedScrollView and ListView get a view-tree scroll listener; a recycler view's own direction
 * event is forwarded; an app bar's offset event is translated. Unsubscribe detaches from the
 * stored container and also clears every ScrollDirectionChanged handler. Each listener remembers
 * the last position it saw and compares each new position against it.
 */
using System;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Droid.CustomUI.Controls;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public class ViewScrollTracker
    {
        /// <summary>
        /// Stored so that Unsubscribe detaches from the same container Subscribe attached to.
        /// </summary>
        private ViewGroup _scrollView;
        /// <summary>
        /// Kept because ViewTreeObserver needs the same listener instance to unregister it.
        /// </summary>
        private ViewTreeObserver.IOnScrollChangedListener _scrollChangedListener;

        public event EventHandler<MvxValueEventArgs<ScrollDirection>> ScrollDirectionChanged;

        public void Subscribe(ViewGroup scrollView)
        {
            // The container is stored even if it matches no branch. Call Unsubscribe before
            // subscribing again, since this field and the listener field are overwritten.
            _scrollView = scrollView;

            if (scrollView != null )
            {
                if (scrollView is ScrollView)
                {
                    // NestedScrollView reuses this listener because it also exposes ScrollY and a
                    // single child whose height bounds the scroll.
                    _scrollChangedListener = new ScrollViewScrollChangedListener(scrollView, this);
                    scrollView.ViewTreeObserver.AddOnScrollChangedListener(_scrollChangedListener);
                }
                else if (scrollView is NestedScrollView)
                {
                    _scrollChangedListener = new ScrollViewScrollChangedListener(scrollView, this);
                    scrollView.ViewTreeObserver.AddOnScrollChangedListener(_scrollChangedListener);
                }
                else if (scrollView is MvxRecyclerViewX recyclerView)
                {
                    // The recycler view computes the direction itself, so its value is forwarded
                    // unchanged.
                    recyclerView.ScrollListener.OnScrollDirectionChanged += ScrollDirectionChangedHandler;
                }
                else if (scrollView is ListView listView)
                {
                    _scrollChangedListener = new ListViewScrollChangedListener(listView, this);
                    scrollView.ViewTreeObserver.AddOnScrollChangedListener(_scrollChangedListener);
                }
                else if (scrollView is AppBarLayout appBarLayout)
                {
                    // An AppBarLayout reports a vertical offset instead of a scroll position;
                    // AppBarOnOffsetChangedHandler maps it to a direction.
                    appBarLayout.OffsetChanged += AppBarOnOffsetChangedHandler;
                }
            }
        }

        public void Unsubscribe()
        {
            if (_scrollView != null)
            {
                if (_scrollView is ScrollView)
                {
                    _scrollView.ViewTreeObserver.RemoveOnScrollChangedListener(_scrollChangedListener);
                    _scrollChangedListener = null;
                }
                else if (_scrollView is NestedScrollView)
                {
                    _scrollView.ViewTreeObserver.RemoveOnScrollChangedListener(_scrollChangedListener);
                    _scrollChangedListener = null;
                }
                else if (_scrollView is MvxRecyclerViewX recyclerView)
                {
                    recyclerView.ScrollListener.OnScrollDirectionChanged -= ScrollDirectionChangedHandler;
                }
                else if (_scrollView is MvxListView)
                {
                    _scrollView.ViewTreeObserver.RemoveOnScrollChangedListener(_scrollChangedListener);
                    _scrollChangedListener = null;
                }
                else if (_scrollView is AppBarLayout appBarLayout)
                {
                    appBarLayout.OffsetChanged -= AppBarOnOffsetChangedHandler;
                }

                _scrollView = null;
                // Clearing the event drops all subscribers, so consumers must add their handlers
                // again after the next Subscribe.
                ScrollDirectionChanged = null;
            }
        }

        private void TrackScroll(ScrollDirection scrollDirection)
        {
            ScrollDirectionChanged?.Raise(this, scrollDirection);
        }

        private void ScrollDirectionChangedHandler(object sender, MvxValueEventArgs<ScrollDirection> args) => TrackScroll(args.Value);

        private void AppBarOnOffsetChangedHandler(object sender, AppBarLayout.OffsetChangedEventArgs args)
        {
            // The offset is 0 when the bar is fully expanded and negative as it collapses. Any
            // non-negative offset maps to Up, and for example -40 maps to Down. This reflects the
            // current position, not the change since the last event.
            var scrollDirection = args.VerticalOffset >= 0 ? ScrollDirection.Up : ScrollDirection.Down;
            TrackScroll(scrollDirection);
        }

        private class ScrollViewScrollChangedListener : Java.Lang.Object, ViewTreeObserver.IOnScrollChangedListener
        {
            private readonly ViewScrollTracker _scrollTracker;
            private readonly ViewGroup _scrollView;
            /// <summary>
            /// The last valid ScrollY seen. It starts at 0, so the first downward move reports
            /// Down.
            /// </summary>
            private int _oldScrollY;

            public ScrollViewScrollChangedListener(ViewGroup scrollView, ViewScrollTracker scrollTracker)
            {
                _scrollView = scrollView;
                _scrollTracker = scrollTracker;
            }

            public void OnScrollChanged()
            {
                var scrollView = _scrollView;
                if (_scrollView == null)
                {
                    return;
                }

                // The maximum scroll range is the content height minus the viewport height, for
                // example 1500 - 1000 = 500. A child at index 0 must exist.
                var totalHeight = scrollView.GetChildAt(0).MeasuredHeight - scrollView.MeasuredHeight;

                //Avoid negative scrolls or scrolls beyond the end (OverScroll)
                if (scrollView.ScrollY < 0 || scrollView.ScrollY > totalHeight)
                {
                    // Out-of-range positions leave the stored position unchanged, so the next
                    // valid scroll compares against the last in-range value.
                    return;
                }

                //Scroll Down
                if (scrollView.ScrollY > _oldScrollY ||
                    (scrollView.ScrollY == totalHeight && totalHeight > 0))
                {
                    // Sitting at the bottom, for example ScrollY 500 of 500, reports Down even
                    // without movement, unless there is nothing to scroll.
                    _scrollTracker.TrackScroll(ScrollDirection.Down);
                }
                //Scroll Up
                else if (scrollView.ScrollY < _oldScrollY || scrollView.ScrollY == 0)
                {
                    // At the top, ScrollY 0 reports Up even when unchanged, so a view with nothing
                    // to scroll reports Up.
                    _scrollTracker.TrackScroll(ScrollDirection.Up);
                }
                //Current Scroll Position
                else
                {
                    _scrollTracker.TrackScroll(ScrollDirection.None);
                }

                _oldScrollY = scrollView.ScrollY;
            }
        }

        private class ListViewScrollChangedListener : Java.Lang.Object, ViewTreeObserver.IOnScrollChangedListener
        {
            private readonly ViewScrollTracker _scrollTracker;
            private readonly ListView _listView;
            private int _oldScrollY;
            /// <summary>
            /// Together with _oldScrollY this forms a pair: first visible row, then that row's top.
            /// The pair is compared row first and offset second.
            /// </summary>
            private int _oldPosition;

            public ListViewScrollChangedListener(ListView listView, ViewScrollTracker scrollTracker)
            {
                _listView = listView;
                _scrollTracker = scrollTracker;
            }

            public void OnScrollChanged()
            {
                var firstPosition = _listView.FirstVisiblePosition;

                // The top of the first visible child turns negative as that row scrolls off. For
                // example, going from 0 to -30 while still on row 0 means Down. An empty list
                // gives 0.
                var top = _listView.GetChildAt(0)?.Top ?? 0;

                // A larger first visible index means the content moved up, which counts as Down.
                // On the same row, a smaller top also means Down.
                if (_oldPosition < firstPosition || (_oldPosition == firstPosition && _oldScrollY > top))
                {
                    _scrollTracker.TrackScroll(ScrollDirection.Down);
                }
                else if (_oldPosition > firstPosition || (_oldPosition == firstPosition && _oldScrollY < top))
                {
                    _scrollTracker.TrackScroll(ScrollDirection.Up);
                }
                else
                {
                    // None is reported when both the first row and its top offset are unchanged.
                    _scrollTracker.TrackScroll(ScrollDirection.None);
                }

                _oldPosition = firstPosition;
                _oldScrollY = top;
            }
        }
    }
}
