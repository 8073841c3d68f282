/*
 * Progress bar that tints its indeterminate drawable with the app green in every constructor, so
 * each way of creating it gets the same color.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
	[Register ("common.ProgressBarX")]
	public class ProgressBarX : ProgressBar
	{
		public ProgressBarX (System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			Initialize ();
		}

		public ProgressBarX (Context context) : base (context)
		{
			Initialize ();
		}

		public ProgressBarX (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize ();
		}

		public ProgressBarX (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			Initialize ();
		}

		public ProgressBarX (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes)
		{
			Initialize ();
		}

		protected void Initialize()
		{
			// SrcAtop keeps the drawable's own shape and alpha and paints the color over it.
			IndeterminateDrawable.SetColorFilter(AppRes.ColorGuide.Green.ToAndroidColor(), PorterDuff.Mode.SrcAtop);
		}
	}
}
