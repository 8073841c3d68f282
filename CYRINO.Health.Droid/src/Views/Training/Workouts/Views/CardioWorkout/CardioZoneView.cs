/*
 * Custom view that paints one bar in a given XColor inside a given rectangle, with a corner radius
 * of half the rectangle's height, so both ends are fully rounded.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout
{
    public sealed class CardioZoneView : View
    {
        private XColor _color;

        public CardioZoneView(Context context) : base(context) { }

        public CardioZoneView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CardioZoneView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public CardioZoneView(Context context, RectF rect, XColor color) : base(context)
        {
            Color = color;
            Rect = rect;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // A rectangle 12 px tall, for example, gets 6 px corner radii. Rect and Paint stay
            // null unless set through the four-argument constructor or the Rect and Color setters.
            canvas.DrawRoundRect(Rect, Rect.Height() / 2, Rect.Height() / 2, Paint);
        }

        public RectF Rect { get; set; }

        public XColor Color
        {
            get => _color;
            set
            {
                _color = value;
                // Each color change builds a new anti-aliased Paint from the XColor's channels.
                this.Paint = new Paint(PaintFlags.AntiAlias);
                Paint.SetARGB(_color.Alpha, _color.Red, _color.Green, _color.Blue);
            }
        }

        private Paint Paint { get; set; }
    }
}
