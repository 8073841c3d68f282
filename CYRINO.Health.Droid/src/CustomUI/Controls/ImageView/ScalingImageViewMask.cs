/*
 * Overlay that darkens its whole area with black at alpha 204 of 255 and leaves a clear circle of
 * CircleRadius dp in the centre. CircleRadius is static and public, so ScalingImageView reads the
 * same value to size its crop.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls.ImageView
{
    [Register("common.ScalingImageViewMask")]
    public class ScalingImageViewMask : View
    {
        private Paint _paint;
        private Paint _transparetnPaint;

        public static int CircleRadius { get; } = 160;

        public ScalingImageViewMask(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public ScalingImageViewMask(Context context)
            : base(context)
        {
            Init();
        }

        public ScalingImageViewMask(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        public ScalingImageViewMask(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public ScalingImageViewMask(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        private void Init()
        {
            _paint = new Paint();
            _paint.Color = new Color(0, 0, 0, 204);

            _transparetnPaint = new Paint();
            _transparetnPaint.Color = Color.Transparent;
            // The Clear transfer mode sets the pixels under the circle to fully transparent. It is
            // applied to a separate mask bitmap, so the hole is cut in the dark layer only.
            _transparetnPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
            _transparetnPaint.AntiAlias = true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            // A new full-size ARGB bitmap is allocated on every draw and disposed once it has been
            // painted onto the view's canvas.
            using (var mask = Bitmap.CreateBitmap(canvas.Width, canvas.Height, Bitmap.Config.Argb8888))
            using (var maskCanvas = new Canvas(mask))
            {
                maskCanvas.DrawRect(0, 0, canvas.Width, canvas.Height, _paint);
                maskCanvas.DrawCircle(canvas.Width / 2f, canvas.Height / 2f, DimensionHelper.DpToPixels(CircleRadius),
                    _transparetnPaint);
                // The finished mask, dark everywhere except the circle, is drawn at the origin
                // with no extra paint.
                canvas.DrawBitmap(mask, 0, 0, null);
                base.OnDraw(canvas);
            }
        }
    }
}
