/*
 * Web view that acts as a nested scrolling child, so vertical drags are first offered to a nested
 * scrolling parent and whatever the page cannot scroll is passed back to it. OnTouchEvent starts a
 * vertical nested scroll on down. On each move it runs pre-scroll, the web view's own scroll and
 * then post-scroll, and it stops the nested scroll on up or cancel. Every nested scrolling call is
 * delegated to one NestedScrollingChildHelper, which Init must create before anything else uses
 * it.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Webkit;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.NestedWebView")]
	public class NestedWebView : WebView, INestedScrollingChild
	{
		/// <summary>
		/// Previous raw y of the finger.
		/// </summary>
		private int mLastY;
		/// <summary>
		/// Sum of how far this view has been shifted in the window during the current gesture.
		/// </summary>
		private int mNestedOffsetY;
		private NestedScrollingChildHelper mChildHelper;
		/// <summary>
		/// Reused out arrays for the helper; index 1 holds the y value.
		/// </summary>
		private int[] mScrollOffset = new int[2];
		private int[] mScrollConsumed = new int[2];

		public NestedWebView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			Init();
		}

		public NestedWebView(Context context) : base(context)
		{
			Init();
		}

		public NestedWebView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Init();
		}

		public NestedWebView(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
			Init();
		}

		public NestedWebView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing)
			: base(context, attrs, defStyleAttr, privateBrowsing)
		{
			Init();
		}

		public NestedWebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
			: base(context, attrs, defStyleAttr, defStyleRes)
		{
			Init();
		}

		public bool StartNestedScroll(int axes)
		{
			return mChildHelper.StartNestedScroll(axes);
		}

		private void Init()
		{
			mChildHelper = new NestedScrollingChildHelper(this);
			// This assignment goes through the overridden property, so it needs mChildHelper set
			// on the line above.
			NestedScrollingEnabled = true;
		}

		public override bool OnTouchEvent(MotionEvent ev)
		{
			bool result = false;
			MotionEvent trackedEvent = MotionEvent.Obtain(ev);
			var action = trackedEvent.ActionMasked;
			if (action == MotionEventActions.Down)
			{
				mNestedOffsetY = 0;
			}
			// y is read before the offset shift, so deltas stay in raw event coordinates.
			int y = (int)trackedEvent.GetY();
			// Shifting by the accumulated offset gives the web view coordinates as if the view had
			// not moved.
			trackedEvent.OffsetLocation(0, mNestedOffsetY);

			var actionMasked = action;
			// Actions other than down, move, up and cancel are not passed to the web view and
			// return false.
			switch (actionMasked)
			{
				case MotionEventActions.Move:
					{
						// A positive deltaY means the finger moved up. For example, mLastY 500 and
						// y 480 give 20; if the parent consumes 12, then 8 remain for the page.
						int deltaY = mLastY - y;
						mLastY = y;
						if (DispatchNestedPreScroll(0, deltaY, mScrollConsumed, mScrollOffset))
						{
							deltaY -= mScrollConsumed[1];
							// mLastY is corrected by how far the parent moved this view, so that
							// movement is not counted again as a finger delta.
							mLastY = y - mScrollOffset[1];
							trackedEvent.OffsetLocation(0, -mScrollOffset[1]);
							mNestedOffsetY += mScrollOffset[1];
						}
						int oldScrollY = ScrollY;
						result = base.OnTouchEvent(trackedEvent);
						// What the page scrolled is passed as consumed and only the rest as
						// unconsumed, so the parent scrolls on only past the end of the page.
						int scrolledY = ScrollY - oldScrollY;
						if (DispatchNestedScroll(0, scrolledY, 0, deltaY - scrolledY, mScrollOffset))
						{
							trackedEvent.OffsetLocation(0, mScrollOffset[1]);
							mNestedOffsetY += mScrollOffset[1];
							mLastY -= mScrollOffset[1];
						}
						break;
					}
				case MotionEventActions.Down:
					result = base.OnTouchEvent(trackedEvent);
					mLastY = y;
					// Only the vertical axis is offered to the parent.
					StartNestedScroll((int)ScrollAxis.Vertical);
					break;
				case MotionEventActions.Up:
				case MotionEventActions.Cancel:
					result = base.OnTouchEvent(trackedEvent);
					StopNestedScroll();
					break;
			}
			return result;
		}

		public override bool NestedScrollingEnabled
		{
			get { return mChildHelper.NestedScrollingEnabled; }
			set { mChildHelper.NestedScrollingEnabled = value; }
		}

		public override bool StartNestedScroll(ScrollAxis axes)
		{
			return mChildHelper.StartNestedScroll((int)axes);
		}

		public override void StopNestedScroll()
		{
			mChildHelper.StopNestedScroll();
		}

		public override bool HasNestedScrollingParent
		{
			get { return mChildHelper.HasNestedScrollingParent; }
		}

		public override bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow)
		{
			return mChildHelper.DispatchNestedScroll(dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, offsetInWindow);
		}

		public override bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow)
		{
			return mChildHelper.DispatchNestedPreScroll(dx, dy, consumed, offsetInWindow);
		}

		public override bool DispatchNestedFling(float velocityX, float velocityY, bool consumed)
		{
			return mChildHelper.DispatchNestedFling(velocityX, velocityY, consumed);
		}

		public override bool DispatchNestedPreFling(float velocityX, float velocityY)
		{
			return mChildHelper.DispatchNestedPreFling(velocityX, velocityY);
		}
	}
}
