/*
 * Tints a progress bar's indeterminate (spinning) drawable with a color from a resource as soon as
 * the view is built, whichever of the four constructors runs.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.ProgressBarWhite")]
    public class ProgressBarWhite : ProgressBar
    {
        public ProgressBarWhite(Context context) : base(context) { Initialize(); }

        public ProgressBarWhite(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }

        public ProgressBarWhite(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Initialize(); }

        public ProgressBarWhite(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Initialize(); }

        /// <summary>
        /// Runs at the end of every constructor, after the base ProgressBar has finished its own
        /// setup.
        /// </summary>
        protected void Initialize()
        {
            SetIconColor(2131492960);
        }

        private void SetIconColor(int resourceId)
        {
            // ContextCompat.GetColor resolves the resource id against this view's context and
            // returns a packed ARGB int, which is wrapped as a Color.
            Color newColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, resourceId));

            // SrcAtop keeps the drawable's shape and alpha and paints the single tint color over
            // it.
            IndeterminateDrawable.SetColorFilter(newColor, PorterDuff.Mode.SrcAtop);
        }
    }
}
