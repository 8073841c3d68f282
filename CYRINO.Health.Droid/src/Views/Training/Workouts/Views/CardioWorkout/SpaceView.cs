/*
 * View that fills a fixed rectangle with opaque white paint; only the context-only constructor
 * sets up the rectangle and the paint.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    public class SpaceView : View
    {
        private RectF _rect;
        private Android.Graphics.Color _color;
        private Paint _paint;

        public SpaceView(Context context) : base(context)
        {
            _color = Android.Graphics.Color.White;
            // Left 0, top 0, right 5, bottom 0: 5 px wide with zero height in view coordinates.
            _rect = new RectF(0, 0, 5, 0);
            _paint = new Paint(PaintFlags.AntiAlias);
            _paint.SetARGB(_color.A, _color.R, _color.G, _color.B);
        }

        /// <summary>
        /// These constructors leave _rect and _paint unset, so inflated instances reach OnDraw
        /// without a rectangle or paint.
        /// </summary>
        public SpaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SpaceView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            canvas.DrawRect(_rect, _paint);
        }
    }
}
