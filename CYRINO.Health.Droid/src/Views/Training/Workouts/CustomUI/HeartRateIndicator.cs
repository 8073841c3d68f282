/*
 * Draws a heart-rate gauge with coloured zone arcs spread over 240 degrees and the targeted zone
 * drawn thicker. The current rate appears as large text with a BPM caption in the middle, above an
 * inner arc whose sweep follows the rate. Setting Profile sorts and trims the zones and
 * precomputes how many degrees each zone and each beat per minute take. Setting HeartRate animates
 * an arc value from the previous rate to the new one over 250 ms, while the text jumps straight to
 * the new rate. OnDraw rebuilds its oval bounds only when the canvas height changes and otherwise
 * reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using Color = Android.Graphics.Color;
using MetabolicProfileModel = CYRINO.Health.Core.Modules.Workouts.Models.MetabolicProfileModel;
using ZoneModel = CYRINO.Health.Core.Modules.Workouts.Models.LTConnect.ZoneModel;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.ui.HeartRateIndicator")]
    public class HeartRateIndicator : View
    {
        #region Enums & Constants

        /// <summary>
        /// Colour, font and size (scaled by density) for the rate number. Its font is also used by
        /// the BPM and no-rate paints.
        /// </summary>
        public XStyle TimeLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Font = FontType.BoldItalic,
            Size = 134
        };
        /// <summary>
        /// Only its colour is used, for the BPM caption.
        /// </summary>
        public XStyle RemainingLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Font = FontType.Bold,
            Size = 26
        };

        #endregion

        #region Private fields

        /// <summary>
        /// Width of each zone in beats per minute, in the order of _zones.
        /// </summary>
        private List<int> _zoneDurations = new List<int>();
        /// <summary>
        /// Sweep in degrees for each zone, parallel to _zoneDurations and _zones.
        /// </summary>
        private List<float> _zoneAngels = new List<float>();

        private float _zoneGapWidth;
        private float _heartRateArcMargin;
        private float _zoneStrokeWidth;
        private float _targetZoneStrokeWidth;
        private float _heartRateArcWidth;
        private int _padding;
        private int _height;

        /// <summary>
        /// Bounds for the target-zone arc, the other zone arcs and the current-value arc. They are
        /// built in OnDraw and kept until the canvas height changes.
        /// </summary>
        private Rect _targetOval;
        private Rect _zoneOval;
        private Rect _currentValueOval;

        /// <summary>
        /// Degrees per beat per minute, chosen so that all zone widths together span 240 degrees.
        /// </summary>
        private float _angleCoeff;

        private int _heartRate;
        /// <summary>
        /// Animated value the inner arc follows; it lags _heartRate while the 250 ms animation
        /// runs.
        /// </summary>
        private int _hrArcValue;

        private MetabolicProfileModel _profile;
        private List<ZoneModel> _zones;

        /// <summary>
        /// Rates mapped to the start and end of the gauge; OnDraw clamps values outside this range.
        /// </summary>
        private int _bottomValue;
        private int _topValue;

        private ZoneType _targetZone;

        private Paint _heartRatePaint;
        private Paint _noHeartRatePaint;
        private Paint _bpmPaint;
        private Paint _arcPaint;
        private Paint _curValueArcPaint;

        /// <summary>
        /// Screen density relative to 320 dpi, so 480 dpi gives 1.5.
        /// </summary>
        private float _densityCoeff;

        #endregion

        #region Construction

        public HeartRateIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public HeartRateIndicator(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
        {
            Initialize();
        }

        #endregion

        #region Public properties

        public int HeartRate
        {
            set
            {
                // The new animation starts from the previously set rate rather than from the arc's
                // current animated value.
                this._hrArcValue = this._heartRate;
                this._heartRate = value;

                var animator = ValueAnimator.OfInt(this._hrArcValue, this._heartRate);
                animator.SetDuration(250);
                animator.Update += (o, a) =>
                {
                    _hrArcValue = (int)a.Animation.AnimatedValue;
                    Invalidate();
                };
                animator.Start();
            }
        }

        public MetabolicProfileModel Profile
        {
            get { return this._profile; }
            set
            {
                _profile = value;

                // A null profile stops all drawing because OnDraw returns early; the earlier zone
                // data is left in place.
                if (value == null)
                {
                    return;
                }

                // order zones by type (from lowest to highest HR)
                _zones = _profile.Zones.OrderBy(z => z.Type).ToList();

                // fix zone ranges
                for (int i = 0, zonesCount = _zones.Count - 1; i < zonesCount; i++)
                {
                    // Where a zone's top reaches into the next zone, it is cut to one below the
                    // next bottom, so 100-140 followed by 135-160 becomes 100-134. This changes
                    // the zone objects themselves, which the profile also holds, because ZoneModel
                    // must be a class for this assignment through the list to be allowed.
                    if (_zones[i].Top >= _zones[i + 1].Bottom)
                        _zones[i].Top = _zones[i + 1].Bottom - 1;
                }

                // The gauge starts at the lowest zone's bottom after sorting.
                _bottomValue = _zones[0].Bottom;
                _zoneDurations = _zones
                    .Select(z =>
                    {
                        // Open-ended zones (Top 0) count as 5 bpm wide and bounded zones as top -
                        // bottom + 1. Zones with Bottom 0 count as 0 wide and are never drawn.
                        var averageHrDuration = 0;

                        // for zone over 100% anaerobic
                        if (z.Top == 0 && z.Bottom != 0)
                            averageHrDuration = 5;
                        else if (z.Top != 0 && z.Bottom != 0)
                            averageHrDuration = z.Top - z.Bottom + 1;

                        return averageHrDuration;
                    })
                    .ToList();
                // Zones 100-129, 130-159 and an open zone from 160 give widths 30, 30 and 5. That
                // is a sum of 65, a gauge top of 165 and about 3.69 degrees per bpm.
                var duration = _zoneDurations.Sum();

                // The scale spans the summed widths from _bottomValue, so gaps between zones are
                // left out of the mapping.
                _topValue = _bottomValue + duration;
                _angleCoeff = 240f / duration;

                _zoneAngels = new List<float>();
                foreach (var h in _zoneDurations)
                {
                    // With the widths above, the sweeps are about 110.8, 110.8 and 18.5 degrees.
                    var angelsForZone = h * _angleCoeff;
                    _zoneAngels.Add(angelsForZone);
                }
            }
        }

        public ZoneType TargetZone
        {
            set
            {
                this._targetZone = value;
                Invalidate();
            }
        }

        #endregion

        #region Private methods

        private void Initialize()
        {
            // Requires an Activity context; any other Context makes this cast throw.
            var display = ((Activity)Context).WindowManager.DefaultDisplay;
            var metrics = new DisplayMetrics();
            display.GetMetrics(metrics);

            // The sizes below are set for 320 dpi and scale linearly from there.
            _densityCoeff = (int)metrics.DensityDpi / 320f;

            // define gap between zones
            this._zoneGapWidth = 4 * _densityCoeff;

            // distance between target zone arc and heart rate value arc
            this._heartRateArcMargin = 12 * _densityCoeff;

            // defines sizing for zones
            this._zoneStrokeWidth = _densityCoeff * 20;
            // The target arc gets twice a normal zone's stroke, and the rate arc three times.
            this._targetZoneStrokeWidth = _zoneStrokeWidth * 2;
            this._heartRateArcWidth = _zoneStrokeWidth * 3;

            // define padding...
            this._padding = 2;

            _heartRatePaint = new Paint();
            _heartRatePaint.Color = TimeLabelStyle.Text.ToAndroidColor();
            _heartRatePaint.TextSize = (int) (_densityCoeff * TimeLabelStyle.Size);
            _heartRatePaint.AntiAlias = true;
            _heartRatePaint.TextAlign = Paint.Align.Center;
            _heartRatePaint.SetTypeface(Infrastructure.Helpers.TypefaceHelper.GetTypeface(TimeLabelStyle.Font));

            _bpmPaint = new Paint();
            _bpmPaint.Color = RemainingLabelStyle.Text.ToAndroidColor();
            _bpmPaint.TextSize = (int) (_densityCoeff * 30);
            _bpmPaint.AntiAlias = true;
            _bpmPaint.TextAlign = Paint.Align.Center;
            _bpmPaint.SetTypeface(Infrastructure.Helpers.TypefaceHelper.GetTypeface(TimeLabelStyle.Font));

            this._noHeartRatePaint = new Paint();
            this._noHeartRatePaint.Color = Color.Red;
            this._noHeartRatePaint.TextSize = (int)(_densityCoeff * 50);
            this._noHeartRatePaint.AntiAlias = true;
            this._noHeartRatePaint.TextAlign = Paint.Align.Center;
            this._noHeartRatePaint.SetTypeface(Infrastructure.Helpers.TypefaceHelper.GetTypeface(TimeLabelStyle.Font));

            _arcPaint = new Paint();
            _arcPaint.SetStyle(Paint.Style.Stroke);
            _arcPaint.AntiAlias = true;

            _curValueArcPaint = new Paint();
            _curValueArcPaint.SetStyle(Paint.Style.Stroke);
            _curValueArcPaint.AntiAlias = true;
        }

        #endregion

        protected override void OnDraw(Canvas canvas)
        {
            if (_profile == null) return;

            var shipDimension = canvas.Width;

            // Android measures angles clockwise from 3 o'clock, so starting at 150 degrees and
            // sweeping 240 ends at 30 degrees, leaving the gauge open at the bottom.
            var start = 150; // Spedometer start angle
            var multiple = 1.3f;

            // invalidate rects only if orientation has changed
            var needRecalculateRect = !(_height == canvas.Height);

            // Side of the square the gauge is drawn in. In portrait it is the full width; in
            // landscape it is at most 1.3 times the height, so a 1000 x 400 canvas gives 520.
            var shipWidth = 0;
            if (shipDimension > canvas.Height)
            {
                int tmpShipWidth = (int)(canvas.Height * multiple);
                if (tmpShipWidth > shipDimension)
                    shipWidth = shipDimension;
                else
                    shipWidth = tmpShipWidth;
            }
            else
            {
                shipWidth = shipDimension;
            }

            // decorate width with heart rate margin
            shipWidth += 2;

            // Half the target stroke, which keeps the widest arc inside the square.
            int zoneWidth = (int)this._targetZoneStrokeWidth / 2;
            // Inset of the normal-zone oval. Using (target stroke - zone stroke) / 2 puts the
            // normal arcs' inner edge exactly on the target arc's inner edge, so the target arc
            // bulges only outwards.
            int zoneHpWidth = (int)(this._targetZoneStrokeWidth - this._zoneStrokeWidth) / 2;
            int left = (shipDimension - shipWidth) / 2;
            // Centres the gauge vertically using its visual height shipWidth / 1.3. For a 400 x
            // 600 canvas, shipWidth is 402, left is -1 and top is (600 - 309.2) / 2, truncated to
            // 145.
            int top = canvas.Height > shipWidth / multiple ? (int)((canvas.Height - shipWidth / multiple) / 2f) : 0;
            
            if (needRecalculateRect)
            {
                // Set the outer oval boundaries where we are going to draw the arcs - it's there that the view is.
                var leftBound = left + zoneWidth + _padding;
                var topBound = top + zoneWidth + _padding;
                var rightBound = left + shipWidth - zoneWidth - _padding;

                var bottomBound = top + shipWidth - zoneWidth - _padding;

                this._targetOval = new Rect(leftBound,
                    topBound,
                    rightBound,
                    bottomBound);

                // Inner oval changed by width to avoid overlapping of arcs of target/not target zones.
                this._zoneOval = new Rect(this._targetOval.Left + zoneHpWidth,
                    this._targetOval.Top + zoneHpWidth,
                    this._targetOval.Right - zoneHpWidth,
                    this._targetOval.Bottom - zoneHpWidth);

                // Storing the height is what limits rebuilding to height changes; the initial 0
                // forces a build on the first draw.
                this._height = canvas.Height;
            }

            var arcExcCounter = 0;
            float arcStart = start;
            this._arcPaint.StrokeWidth = this._targetZoneStrokeWidth;
            foreach (var zone in _zones)
            {
                RectF arcOval;
                // The target zone uses the outer oval and the thick stroke; the others use the
                // inset oval and the normal stroke.
                if (_targetZone != zone.Type)
                {
                    arcOval = new RectF(this._zoneOval);
                    this._arcPaint.StrokeWidth = this._zoneStrokeWidth;
                }
                else
                {
                    arcOval = new RectF(this._targetOval);
                    this._arcPaint.StrokeWidth = this._targetZoneStrokeWidth;
                }

                this._arcPaint.Color = ((int)zone.Type).GetZoneColor().ToAndroidColor();

                // Zones with no width are skipped without moving arcStart. The counter still
                // advances, so it keeps indexing _zoneAngels in step with _zones.
                if (this._zoneAngels[arcExcCounter] > 0)
                {
                    if (arcExcCounter == 0)
                    {
                        canvas.DrawArc(arcOval, arcStart, this._zoneAngels[arcExcCounter], false, this._arcPaint);
                    }
                    else
                    {
                        // Every zone after the first list entry starts _zoneGapWidth later and
                        // sweeps the same amount less. It still ends where its full share would
                        // end, with a gap in front of it.
                        canvas.DrawArc(
                            arcOval,
                            arcStart + this._zoneGapWidth,
                            this._zoneAngels[arcExcCounter] - this._zoneGapWidth,
                            false,
                            this._arcPaint);
                    }

                    // again increase begin point by zone width
                    arcStart += this._zoneAngels[arcExcCounter];
                }

                ++arcExcCounter;
            }

            var measureHR = _heartRatePaint.GetFontMetrics();

            // Rates below 25 show a dash instead of a number.
            var hrValue = _heartRate >= 25 ? _heartRate.ToString() : "-";

            // Centres the number vertically on the zone oval's centre using the font metrics,
            // whose top is negative, then lifts it 7 px.
            var textHRYPos = this._zoneOval.CenterY() - (measureHR.Top + measureHR.Descent) / 2f - 7f;
                
            canvas.DrawText(hrValue, shipDimension / 2f, textHRYPos, this._heartRatePaint);
            
            // The caption baseline is half the number's text size below the number's baseline,
            // raised by the caption's own text size.
            canvas.DrawText("BPM", shipDimension / 2f, textHRYPos + _heartRatePaint.TextSize / 2f - _bpmPaint.TextSize, this._bpmPaint);

            // Inset from the zone oval so the rate arc's outer edge lies _heartRateArcMargin
            // inside the zone arcs' inner edge. The inset is half the rate stroke, plus the
            // margin, plus half the zone stroke.
            int heartRateArcBound = (int) (this._heartRateArcWidth / 2f + this._heartRateArcMargin + this._zoneStrokeWidth / 2f);
            if (needRecalculateRect)
            {
                this._currentValueOval = new Rect(this._zoneOval.Left + heartRateArcBound,
                    this._zoneOval.Top + heartRateArcBound,
                    this._zoneOval.Right - heartRateArcBound,
                    this._zoneOval.Bottom - heartRateArcBound);
            }

            this._curValueArcPaint.StrokeWidth = this._heartRateArcWidth;

            // The arc value is clamped to the gauge range, but the colour below uses the unclamped
            // value.
            var curValue = Math.Min(Math.Max(this._hrArcValue, this._bottomValue), this._topValue);
            this._curValueArcPaint.Color = ((int)_profile.GetZoneType(_hrArcValue)).GetZoneColor().ToAndroidColor();
                
            // Custom sweep angle for current value.
            var curValueSweepAngle = (curValue - this._bottomValue)*this._angleCoeff;
            // A one-degree minimum keeps a stub visible at or below the gauge bottom. With the
            // example profile, 145 bpm sweeps (145 - 100) x 3.69, about 166 degrees; 80 bpm gives
            // 1 degree; 200 bpm is clamped to 165 for the full 240.
            if (curValueSweepAngle < 1)
            {
                curValueSweepAngle = 1;
            }

            canvas.DrawArc(
                new RectF(this._currentValueOval),
                start,
                curValueSweepAngle,
                false,
                this._curValueArcPaint);
        }
    }
}
