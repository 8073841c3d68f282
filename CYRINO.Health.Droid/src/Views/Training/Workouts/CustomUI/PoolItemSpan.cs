/*
 * Draws a run of text as a rounded, filled label, like a chip, using the colours and font from an
 * XStyle. GetSize tells the text layout how wide the label is. Draw then paints the background
 * rectangle and the centred text into that space. Both go through MeasureText, so the width used
 * for layout and the width drawn stay in step.
 */
using System;
using Android.Graphics;
using Android.Text.Style;
using Java.Lang;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    public class PoolItemSpan : ReplacementSpan
    {
        private Core.Resources.XStyle _style;
        private Typeface _typeface;
        private float _textSize;
        private Rect _bounds;

        /// <summary>
        /// Pixels of padding on each side of the text inside the rounded background. Spacing is the
        /// gap left after the background, before the next label.
        /// </summary>
        private int _padding = 10;
        private int _spacing = 10;
        private int _radius = 3;

        public PoolItemSpan(Core.Resources.XStyle style, float density)
        {
            _style = style;
            _typeface = TypefaceHelper.GetTypeface(_style.Font);
            _bounds = new Rect();
            // Example: style size 14 at density 1.5 gives 2 × 21 / 2.15 ≈ 19.5 px.
            _textSize = 2 * (_style.Size * density) / 2.15f;
        }

        public override void Draw(Canvas canvas, ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint)
        {
            paint.AntiAlias = true;
            paint.SubpixelText = true;
            paint.TextAlign = Paint.Align.Center;
            paint.SetTypeface(_typeface);
            paint.TextSize = _textSize;
            // The rectangle covers the measured text plus padding but not the spacing. The spacing
            // is left blank as the gap between labels.
            RectF rect = new RectF(x, top, x + MeasureText(paint, text, start, end), bottom);
            paint.Color = _style.Background.ToAndroidColor();
            canvas.DrawRoundRect(rect, _radius, _radius, paint);
            paint.Color = _style.Text.ToAndroidColor();
            // Ascent is negative and descent positive, so subtracting their half-sum from the
            // centre places the baseline so the glyphs sit vertically centred in the rectangle.
            canvas.DrawText(text, start, end, rect.CenterX(), rect.CenterY() - ((paint.Ascent() + paint.Descent()) / 2), paint);
        }

        /// <summary>
        /// Sets the same size and typeface as Draw before measuring. Otherwise the layout width
        /// would come from whatever paint state was left over. The font metrics are left untouched,
        /// so the span does not change the line height.
        /// </summary>
        public override int GetSize(Paint paint, ICharSequence text, int start, int end, Paint.FontMetricsInt fm)
        {
            paint.TextSize = _textSize;
            paint.SetTypeface(_typeface);
            // Example: text bounds 40 px wide give 40 + 2×10 = 60 for the background, plus 10
            // spacing, so 70 px is reserved.
            return Java.Lang.Math.Round(MeasureText(paint, text, start, end)) + _spacing;
        }

        /// <summary>
        /// Uses the tight glyph bounds, not the advance width, so the label hugs the ink of the
        /// text.
        /// </summary>
        private float MeasureText(Paint paint, ICharSequence text, int start, int end)
        {
            paint.GetTextBounds(text.ToString(), start, end, _bounds);
            return _bounds.Width() + _padding * 2;
        }
    }
}
