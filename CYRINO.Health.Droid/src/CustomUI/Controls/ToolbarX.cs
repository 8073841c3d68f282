/*
 * A toolbar that sets its title with a fixed regular font and draws a rounded count badge over its
 * content. Paints and dp-based sizes are prepared once in Init; each draw of the foreground places
 * the badge relative to the icon size, paddings and status bar height. SetBadge only stores the
 * text, and the badge is drawn for any value other than null, empty or "0".
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Util;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using Java.Lang;
using Math = Java.Lang.Math;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.ToolbarX")]
    public class ToolbarX : Toolbar
    {
        private Paint _textPaint;
        private Paint _badgeBackgroundPaint;

        private string _badge;

        private float _radius;
        private float _iconSize;
        private float _textPadding;
        private float _extraPadding;
        private float _statusBarHeight;

        public ToolbarX(Context context) : base(context) => Init();

        public ToolbarX(Context context, IAttributeSet attrs) : base(context, attrs) => Init();

        public ToolbarX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) => Init();

        public FontType FontType { get; } = FontType.Regular;

        /// <summary>
        /// The title is turned into plain text and re-formatted with FontType, so any spans already
        /// on it are replaced; a null title stays null.
        /// </summary>
        public override ICharSequence TitleFormatted { get => base.TitleFormatted; set => base.TitleFormatted = value?.ToString()?.GetTextFormated(FontType); }

        private void Init()
        {
            Resources resources = Context.Resources;
            // Badge text color, font and size come from the ActionBar_MessageCount style, with the
            // size given in dp.
            XStyle titleStyle = AppRes.StyleGuide.ActionBar_MessageCount;

            _textPaint = new Paint();
            _textPaint.Color = titleStyle.Text.ToAndroidColor();
            _textPaint.AntiAlias = true;
            _textPaint.TextAlign = Paint.Align.Center;
            _textPaint.SetTypeface(titleStyle.Font.GetTypeface());
            _textPaint.TextSize = resources.DpToPixels(titleStyle.Size);

            _badgeBackgroundPaint = new Paint();
            _badgeBackgroundPaint.SetStyle(Paint.Style.Fill);
            // The badge fill color comes from a color resource id, resolved without a theme.
            _badgeBackgroundPaint.Color = new Color(ResourcesCompat.GetColor(resources, 2131492988, null));
            _badgeBackgroundPaint.AntiAlias = true;

            // Sizes are given in dp and converted once to pixels for this screen's density.
            _radius = resources.DpToPixels(8);
            _iconSize = resources.DpToPixels(24);
            _textPadding = resources.DpToPixels(5);
            _extraPadding = resources.DpToPixels(20);
            _statusBarHeight = AndroidHelper.GetStatusBarHeight();
        }

        private void DrawBadge(Canvas canvas)
        {
            var fontMetrics = _textPaint.GetFontMetrics();
            var textWidth = _textPaint.MeasureText(_badge);
            // The badge grows leftward from a fixed right edge. In dp with textWidth 10: max(0, 10
            // + (5 - 8) * 2) = 4, left = 24 - 16 - 4 + 5 + 20 = 29, right = 49, so it is 20 wide.
            // With textWidth 0 the width is 16 = 2 * radius, a circle.
            var left = _iconSize - _radius * 2 - Math.Max(0f, textWidth + (_textPadding - _radius) * 2) + _textPadding + _extraPadding;
            var right = _iconSize + _textPadding + _extraPadding;
            // top and bottom are 2 * radius apart (16 dp), pushed down by the status bar height so
            // the badge clears it.
            var top = -_radius - _textPadding + _extraPadding + _statusBarHeight;
            var bottom = _radius - _textPadding + _extraPadding + _statusBarHeight;

            // The rectangle is shifted down once more by the text padding.
            RectF rectF = new RectF(left, top + _textPadding, right, bottom + _textPadding);

            canvas.DrawRoundRect(rectF, _radius, _radius, _badgeBackgroundPaint);

            // The x position is the badge center nudged left by 0.5 dp. The y position puts the
            // text's vertical middle at the middle of top and bottom, then moves it down 6 dp to
            // follow the shifted rectangle.
            canvas.DrawText(_badge, (left + right - DimensionHelper.DpToPixels(1f)) / 2f, (top + bottom - (fontMetrics.Ascent + fontMetrics.Descent)) / 2 + DimensionHelper.DpToPixels(6f), _textPaint);
        }

        public override void OnDrawForeground(Canvas canvas)
        {
            // The badge is drawn after the base foreground so it sits on top of everything else.
            base.OnDrawForeground(canvas);

            if (!string.IsNullOrEmpty(_badge) && !_badge.Equals("0"))
                DrawBadge(canvas);
        }

        /// <summary>
        /// Only stores the value; the badge shows on the next draw pass.
        /// </summary>
        public void SetBadge(string badge) => _badge = badge;
    }
}
