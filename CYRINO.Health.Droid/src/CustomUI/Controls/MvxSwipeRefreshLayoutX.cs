/*
 * Swipe-to-refresh layout colored with the app green that stops intercepting a gesture once it
 * moves sideways past the touch slop, so horizontally scrolling children keep that gesture. Init
 * sets the colors and caches the slop in pixels. OnInterceptTouchEvent remembers the x of each
 * down event and compares every move against it.
 */
namespace CYRINO.Health.Droid.CustomUI.Controls
{
	using System;
	using Android.Content;
	using Android.Runtime;
	using Android.Util;
	using Android.Views;
	using CYRINO.Health.Core.Resources;
	using CYRINO.Health.Droid.Infrastructure.Extensions;
	using MvvmCross.Droid.Support.V4;

	#region Global Types

	[Register("common.MvxSwipeRefreshLayoutX")]
	public class MvxSwipeRefreshLayoutX : MvxSwipeRefreshLayout
	{
		private int _touchSlop;
		private float _prevX;
		private bool _refreshing;

		#region public properties

		public override bool Refreshing
		{
			get { return base.Refreshing; }
			set
			{
				_refreshing = value;
				base.Refreshing = _refreshing;
			}
		}

		#endregion

		#region Constructors

		protected MvxSwipeRefreshLayoutX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public MvxSwipeRefreshLayoutX(Context context) : base(context)
		{
			Init();
		}

		public MvxSwipeRefreshLayoutX(Context context, IAttributeSet attributes) : base(context, attributes)
		{
			Init();
		}

		#endregion

		#region Private Methods

		private void Init()
		{
			SetColorStateList();
			// ViewConfiguration scales the touch slop to the screen density.
			_touchSlop = ViewConfiguration.Get(Context).ScaledTouchSlop;
		}

		private void SetColorStateList()
		{
			SetColorSchemeColors(new int[] { AppRes.ColorGuide.Green.ToAndroidColor() });
		}

		#endregion

		#region Public Overrides

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			switch (ev.Action)
			{
				case MotionEventActions.Down:
					_prevX = MotionEvent.Obtain(ev).GetX();
					break;

				case MotionEventActions.Move:
					// For example, with a slop of 16 px, a down at x 100 and a move to x 120 give
					// 20 > 16, so the gesture is left to the children. Smaller sideways moves fall
					// through to the base logic.
					if (Math.Abs(ev.GetX() - _prevX) > _touchSlop)
					{
						return false;
					}
					break;
			}
			return base.OnInterceptTouchEvent(ev);
		}

		#endregion
	}

	#endregion
}
