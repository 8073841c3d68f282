/*
 * Draws a workout-session progress bar with one rounded segment per exercise interval, coloured by
 * zone and sized in proportion to its duration, plus a gray marker at the current second and
 * labels for elapsed and remaining time. Callers push CurrentTime and DisplayTimer, and each
 * setter invalidates the view so OnDraw repaints from those fields and the exercise held by the
 * base class. DisplayTimer switches the view to a centred elapsed-time readout, and freeflow
 * exercises get a diagonal hatch instead of segments. Subclasses supply DrawSecondTimer, which
 * receives a label position the base has already clamped so the label stays on screen.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.ui.WorkoutSessionZoneLineView")]
    public abstract class BaseWorkoutSessionZoneLineView : ZoneLineView
    {    
        /// <summary>
        /// Elapsed seconds into the exercise. The CurrentTime setter keeps it non-negative, and
        /// subclasses can read it directly because it is protected.
        /// </summary>
        protected int _currentTime;

        /// <summary>
        /// When true, OnDraw draws only the centred elapsed time and skips the bar.
        /// </summary>
        private bool _displayTimer;
        private Paint _textPaint_Timer;
        private Paint _textPaint_FreeFlow;
        private Paint _textPaint_TimeElapsed;
        private Paint _textPaint_TimeRemaining;

        public BaseWorkoutSessionZoneLineView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // The paints are built here rather than in field initializers because they read
            // _densityCoeff and _fontsScaleFactor, which must already be set when the base
            // constructor returns. The XStyle properties are ready at this point because C# runs
            // property initializers before the base constructor.
            InitPaints();
        }

        public BaseWorkoutSessionZoneLineView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            InitPaints();
        }

        /// <summary>
        /// Called once per bar draw with the elapsed-time text, an x already clamped so a label of
        /// the measured width stays inside the canvas, and a baseline just above the time marker.
        /// </summary>
        protected abstract void DrawSecondTimer(Canvas canvas, string timeElapsed, float x, float y, Paint paint);

        #region Public properties

        /// <summary>
        /// Its colour tints every text paint, but its font is applied only to the freeflow paint.
        /// </summary>
        public XStyle TimeLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Font = FontType.BoldItalic,
            Size = 67
        };

        /// <summary>
        /// Only its font is used here, as the default typeface GetTextPaint gives every text paint.
        /// </summary>
        public XStyle RemainingLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.Bold,
            Size = 13
        };

        public int CurrentTime
        {
            get { return _currentTime; }
            set
            {
                // Negative input is clamped to 0. There is no upper clamp, so values past the
                // exercise duration reach OnDraw and give a negative remaining span.
                if (value < 0) _currentTime = 0;
                else _currentTime = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Write-only; the value is read only by OnDraw.
        /// </summary>
        public bool DisplayTimer
        {
            set
            {
                _displayTimer = value;
                this.Invalidate();
            }
        }

        #endregion

        private void InitPaints()
        {
            // Size 130 scaled by density. This paint supplies only the font metrics used to centre
            // the timer-only text.
            _textPaint_Timer = GetTextPaint(
                TimeLabelStyle.Text.ToAndroidColor(),
                (int)(_densityCoeff * 130),
                Paint.Align.Center
                );
            // Same colour as the others but sized from TimeLabelStyle.Size, which is 67 scaled by
            // density. This is the paint that draws the timer-only text.
            _textPaint_FreeFlow = GetTextPaint(
                TimeLabelStyle.Text.ToAndroidColor(),
                (int)(_densityCoeff * TimeLabelStyle.Size),
                Paint.Align.Center
                );

            // set typeface
            _textPaint_FreeFlow.SetTypeface(TypefaceHelper.GetTypeface(TimeLabelStyle.Font));

            // The elapsed and remaining labels scale with the base's _fontsScaleFactor instead of
            // the density coefficient.
            _textPaint_TimeElapsed = GetTextPaint(
                TimeLabelStyle.Text.ToAndroidColor(),
                18 * _fontsScaleFactor,
                Paint.Align.Center
                );
            _textPaint_TimeRemaining = GetTextPaint(
                TimeLabelStyle.Text.ToAndroidColor(),
                18 * _fontsScaleFactor,
                Paint.Align.Center
                );
        }

        #region Drawing

        protected override void OnDraw(Canvas canvas)
        {
            // Nothing is drawn until the base class holds an exercise.
            if (_exercise == null) return;

            using (canvas)
            {
                var currentTimeSpan = TimeSpan.FromSeconds(_currentTime);
                // Remaining time goes negative once _currentTime passes the exercise duration.
                var remainingTimeSpan = TimeSpan.FromSeconds(_exercise.Duration - _currentTime);
                // Each format depends on its own magnitude. For example, 3725 s gives "1:02:05"
                // and 125 s gives "02:05".
                var targetFormat = currentTimeSpan >= TimeSpan.FromHours(1) ? @"h\:mm\:ss" : @"mm\:ss";
                // Duration() takes the magnitude, so a negative remainder of an hour or more still
                // gets the hour format.
                var leftFormat = remainingTimeSpan.Duration() >= TimeSpan.FromHours(1) ? @"h\:mm\:ss" : @"mm\:ss";
                var txtCurrentTime = currentTimeSpan.ToString(targetFormat);
                // A remainder of exactly zero shows without a sign, and any other value gets a
                // leading minus. For example, a 600 s exercise at 125 s shows -07:55.
                var txtLeftTime = Math.Abs(remainingTimeSpan.TotalSeconds) < double.Epsilon
                    ? remainingTimeSpan.ToString(leftFormat)
                    : $"-{remainingTimeSpan.ToString(leftFormat)}";

                // draw timer only
                if (_displayTimer)
                {
                    // The baseline (bottom - (top + descent)) / 2 centres the glyphs vertically
                    // because fm.Top is negative. For example, bottom 200, top -120 and descent 30
                    // give a baseline of 145.
                    var fm = _textPaint_Timer.GetFontMetrics();
                    canvas.DrawText(txtCurrentTime,
                        canvas.ClipBounds.Right / 2f,
                        (canvas.ClipBounds.Bottom - (fm.Top + fm.Descent)) / 2,
                        _textPaint_FreeFlow);

                    return;
                }

                // params
                var rectX = (int)(_densityCoeff * 30); // x половины высоты квадратика (высота 60)
                var roundRadius = (int)_densityCoeff * 6; // завольности закгругления
                var space = (int)(_densityCoeff * 4); // пробел между квадратиками
                // Extra height the time marker extends above and below the zone bar.
                var shukaRectX = (int)(_densityCoeff * 5);
                // Gap between the marker's top and the baseline of the label drawn above it.
                var timerTopMargin = (int)(_densityCoeff * 8);

                if (_exercise != null)
                {
                    // Half the canvas height, so each hatch line rises the full height over a
                    // horizontal run of about the full height, giving lines at roughly 45 degrees.
                    var offset = canvas.Height / 2;

                    // free workout without limitation
                    if (_exercise.Type == Core.Enums.WorkoutExerciseType.Freeflow)
                    {
                        _segmentPaint.Color = Color.Gray;
                        // Starting at -offset and stopping at width + offset lets the slanted
                        // lines, spaced 8 px apart, cover both corners. With height 40, offset is
                        // 20 and the first line runs from (-40, 40) to (0, 0).
                        for (var x = -offset; x < canvas.Width + offset; x += 8)
                        {
                            var x1 = x - offset;
                            var x2 = x + offset;
                            canvas.DrawLine(x1, canvas.Height, x2, 0, _segmentPaint);
                        }
                        return;
                    }

                    // one pixel = one sec
                    var k = (float)canvas.Width / _exercise.Duration;
                    var leftBorder = 0;

                    // Running total of seconds up to the end of the previous interval.
                    var exDurationSec = 0;
                    foreach (var interval in _exercise.Intervals)
                    {
                        // draw zone segment
                        var intervalExDuration = exDurationSec + interval.Duration;
                        _segmentPaint.Color = ((int)interval.ZoneType).GetZoneColor().ToAndroidColor();
                        _segmentPaint.AntiAlias = true;
                        // Despite its name, y is the horizontal pixel of this interval's right
                        // edge. With k = 0.5 and two 300 s intervals, the edges fall at 150 and
                        // 300.
                        var y = (int)(intervalExDuration * k);
                        // Each segment is shrunk by space/2 at both ends to leave a gap between
                        // neighbours. It is centred vertically with a height of rectX.
                        using (var rect = new RectF(leftBorder + space / 2, (canvas.Height - rectX) / 2f, y - space / 2, (canvas.Height + rectX) / 2f))
                            canvas.DrawRoundRect(rect, roundRadius, roundRadius, _segmentPaint);
                        // The next segment starts where this one ended, so segments tile in
                        // interval order.
                        leftBorder = y;

                        // set next exercise duration border
                        exDurationSec = intervalExDuration;
                    }

                    // draw time mark
                    _segmentPaint.Color = Color.Gray;
                    // The marker spans from shukaRectX above the bar to shukaRectX below it.
                    var top = (canvas.Height - rectX) / 2 - shukaRectX;
                    var bottom = (canvas.Height + rectX) / 2 + shukaRectX;
                    // The marker is space pixels wide and starts at the current second's x
                    // position.
                    using (var rect = new RectF(_currentTime * k, top, _currentTime * k + space, bottom))
                        canvas.DrawRoundRect(rect, space / 2f, space / 2f, _segmentPaint);

                    // draw current time
                    var currentTimeMarkX = _currentTime * k;
                    // The remaining-time text is measured with the elapsed paint. Both paints
                    // share size and alignment, so this width is used to place either label.
                    var timerWidth = _textPaint_TimeElapsed.MeasureText(txtLeftTime);
                    var currentTimeMarkX2 = 0f;
                    // Keeps a centre-aligned label of width timerWidth fully visible. With width
                    // 600 and timerWidth 80, a mark at 10 moves to 40, a mark at 590 moves to 560,
                    // and a mark at 300 stays where it is.
                    if (currentTimeMarkX > timerWidth / 2 && currentTimeMarkX < canvas.Width - timerWidth / 2)
                    {
                        currentTimeMarkX2 = currentTimeMarkX;
                    }
                    else if (currentTimeMarkX < timerWidth / 2)
                    {
                        currentTimeMarkX2 = timerWidth / 2;
                    }
                    else
                    {
                        currentTimeMarkX2 = canvas.Width - timerWidth / 2;
                    }

                    DrawSecondTimer(canvas, txtCurrentTime, currentTimeMarkX2, top - timerTopMargin, _textPaint_TimeElapsed);

                    // elapsed time at the left edge
                    canvas.DrawText(txtCurrentTime, timerWidth / 2f, (top - timerTopMargin) * 2, _textPaint_TimeElapsed);

                    // remaining time at the right edge
                    canvas.DrawText(txtLeftTime, canvas.Width - timerWidth / 2f, (top - timerTopMargin) * 2, _textPaint_TimeRemaining);
                }
            }
        }

        #endregion

        private Paint GetTextPaint(int color, float textSize, Paint.Align textAlign)
        {
            var paint = new Paint
            {
                Color = new Color(color),
                TextSize = textSize,
                AntiAlias = true,
                TextAlign = textAlign
            };
            // Every text paint starts with RemainingLabelStyle's font; InitPaints replaces it only
            // on the freeflow paint.
            paint.SetTypeface(TypefaceHelper.GetTypeface(RemainingLabelStyle.Font));
            return paint;
        }
    }
}
