/*
 * Rating bar whose Rating setter is deferred to the view's message queue instead of being applied
 * at once.
 */
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Widget;
using System;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
	[Register("common.RatingBarX")]
	public class RatingBarX : RatingBar
	{
		private float _rating;

		public RatingBarX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public RatingBarX(Context context) : base(context)
		{
		}

		public RatingBarX(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RatingBarX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public RatingBarX(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public override float Rating
		{
			get
			{
				return base.Rating;
			}

			set
			{
				// Because the value is posted, a get right after a set still returns the old
				// rating until the queued action runs; the new value is captured by the lambda.
				Post(() => { base.Rating = value; });
			}
		}
	}
}
