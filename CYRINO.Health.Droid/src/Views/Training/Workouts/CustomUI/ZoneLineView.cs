/*
 * Draws a workout's zone profile as a horizontal bar of rounded segments, one per interval, in
 * place of its text. Initialize reads the display density and seeds a two-interval model. Setting
 * Exercise replaces the model and invalidates the view. OnDraw then either fills the view with
 * diagonal stripes for varied workouts or lays out segments whose widths follow each interval's
 * share of the total duration. Segments are coloured by zone, grey for cardio and white while
 * pressed. Text is drawn only when the model is null.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using System;
using System.Linq;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [global::Android.Runtime.Register("lt.workout.droid.ui.ZoneLineView")]
    public class ZoneLineView : TextView
    {
        #region Protected fields

        protected ZoneWorkoutTemplateModel _exercise;

        /// <summary>
        /// Display density relative to 320 dpi, used to scale padding, bar height and corner
        /// radius: 1.0 at 320 dpi, 1.5 at 480 dpi.
        /// </summary>
        protected float _densityCoeff;
        protected float _fontsScaleFactor;

        protected Paint _segmentPaint;

        #endregion

        #region ctor

        public ZoneLineView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ZoneLineView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        #endregion

        #region Properies

        /// <summary>
        /// Write-only; each assignment triggers a redraw, and null makes the view fall back to
        /// plain TextView drawing.
        /// </summary>
        public ZoneWorkoutTemplateModel Exercise
        {
            set
            {
                _exercise = value;

                this.Invalidate();
            }
        }

        #endregion

        #region Protected methods

        protected void Initialize()
        {
            _segmentPaint = new Paint();

            // The cast means the view must be created with an Activity context; any other context
            // throws InvalidCastException here.
            Display display = ((Android.App.Activity)base.Context).WindowManager.DefaultDisplay;

            DisplayMetrics displayMetrics = new DisplayMetrics();

            display.GetMetrics(displayMetrics);

            _fontsScaleFactor = displayMetrics.ScaledDensity;

            _densityCoeff = (int)displayMetrics.DensityDpi / 320F;

            _exercise = new ZoneWorkoutTemplateModel()
            {
                Intervals = new System.Collections.Generic.List<ZoneIntervalModel>()
                {
                    new ZoneIntervalModel() { ZoneType = ZoneType.First, Duration = 30 },
                    new ZoneIntervalModel() { ZoneType = ZoneType.Second, Duration = 30 },
                },
            };
        }

        protected override void OnDraw(Canvas canvas)
        {
            using (canvas)
            {
                // At 480 dpi (coefficient 1.5) this gives 3 px padding, a 45 px bar height and a 9
                // px corner radius.
                int segmentPadding = (int)(_densityCoeff * 2);
                int segmentCorner = (int)(_densityCoeff * 30);
                int cornerXY = (int)(_densityCoeff * 6);

                _segmentPaint.AntiAlias = true;

                if (_exercise != null)
                {
                    if (_exercise.Type == WorkoutExerciseType.Varied)
                    {
                        // The horizontal offset on each side is half the height, so each stripe
                        // runs at 45 degrees from bottom-left to top-right. A stripe starts every
                        // 8 px, and the loop runs from before 0 to past the width so the corners
                        // are covered too.
                        int stepAngle = canvas.Height / 2;
                        for (int i = -stepAngle; i < canvas.Width + stepAngle; i += 8)
                        {
                            int leftX = i - stepAngle;
                            int rightX = i + stepAngle;

                            canvas.DrawLine(leftX, canvas.Height, rightX, 0, _segmentPaint);
                        }

                        return;
                    }

                    // Pixels per unit of duration, e.g. a width of 300 and a Duration of 60 give 5
                    // px per unit.
                    float segmentWidthPercent = canvas.Width / (float)_exercise.Duration;

                    int leftPosition = 0;
                    int currentDuration = 0;

                    // Intervals are drawn in Sequence order. Each segment's right edge is the
                    // cumulative duration times the scale, so rounding does not build up. With two
                    // 30-unit intervals at 5 px per unit, the segments span 0–150 and 150–300,
                    // each inset by the padding.
                    foreach (var interval in _exercise.Intervals.OrderBy(r => r.Sequence))
                    {
                        int nextIntervalDuration = currentDuration + interval.Duration;

                        if (this.Pressed)
                        {
                            _segmentPaint.Color = Color.White;
                        }
                        else
                        {
                            _segmentPaint.Color = ((int)interval.ZoneType).GetZoneColor().ToAndroidColor();
                            if (_exercise.Type == WorkoutExerciseType.Cardio)
                            {
                                if (_exercise.Intervals.Count == 1)
                                {
                                    // A cardio workout with a single interval is drawn in flat
                                    // light grey instead.
                                    _segmentPaint.Color = new Color(204, 204, 204);
                                }
                                else
                                {
                                    // Weighted luminance of the zone colour, e.g. pure red (255,
                                    // 0, 0) becomes grey 53.
                                    float gray = _segmentPaint.Color.R * 0.21f + _segmentPaint.Color.G * 0.71f + _segmentPaint.Color.B * 0.07f;
                                    _segmentPaint.Color = new Color((int)gray, (int)gray, (int)gray);
                                }
                            }
                        }

                        int nextSegmentWidth = (int)(nextIntervalDuration * segmentWidthPercent);

                        // The bar is vertically centred: its height is segmentCorner, so its top
                        // and bottom sit half that above and below the middle.
                        using (RectF segmentBounds = new RectF(leftPosition + segmentPadding,
                            (canvas.Height - segmentCorner) / 2, nextSegmentWidth - segmentPadding,
                            (canvas.Height + segmentCorner) / 2))
                        {
                            canvas.DrawRoundRect(segmentBounds, cornerXY, cornerXY, _segmentPaint);
                        }

                        leftPosition = nextSegmentWidth;
                        currentDuration = nextIntervalDuration;
                    }

                    return;
                }

                base.OnDraw(canvas);
            }
        }
        #endregion
    }
}
