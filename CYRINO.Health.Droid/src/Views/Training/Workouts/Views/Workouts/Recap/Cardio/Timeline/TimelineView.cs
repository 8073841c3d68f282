/*
 * Draws a cardio timeline as a smooth stroked curve, coloured in bands by heart-rate zone. Setup
 * stores the points and zones and enables drawing; until it runs, OnDraw draws nothing. Each draw
 * builds a vertical gradient whose colour stops follow each zone's vertical extent. It then joins
 * consecutive points with pairs of quadratic curves that are level at every data point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using Point = Android.Graphics.Point;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Timeline
{
    [global::Android.Runtime.Register ("workouts.TimelineView")]
    public class TimelineView : View
    {
        /// <summary>
        /// Stays false until Setup runs, so a layout pass before the data arrives draws nothing.
        /// </summary>
        bool canDraw;

        Paint paint;
        List<CardioTimelinePoint> timelinePoints { get; set; }
        List<RecapHeartRateZoneItemModel> zones { get; set; }

        public TimelineView(Context context) : base(context)
        {
            Init();
        }

        public TimelineView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public TimelineView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        void Init()
        {
            paint = new Paint();
            paint.AntiAlias = true;
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = 10;
            paint.StrokeCap = Paint.Cap.Round;
        }

        public void Setup(List<CardioTimelinePoint> timelinePoints, List<RecapHeartRateZoneItemModel> zones)
        {
            this.timelinePoints = timelinePoints;
            this.zones = zones;
            canDraw = true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (!canDraw)
                return;

            paint.SetShader(GetZonesGradient());
            var path = GetPointPath(canvas);
            canvas.DrawPath(path, paint);
        }

        Shader GetZonesGradient()
        {
            // Height is in pixels; dividing by density converts it to dp, the unit the zone bounds
            // are compared against.
            float timelineHeightDP = Height / Resources.DisplayMetrics.Density;
            var zonesShaderInfo = zones
                .OrderByDescending(z => z.Number)
                .Select((zone, index) =>
                {
                    // Converts each zone's bounds into fractions measured from the top, highest
                    // zone number first. A 200 dp view with HighEnd 150 and BottomEnd 100 gives
                    // start 0.25 and end 0.5.
                    float percentageEnd = 1 - zone.BottomEnd / timelineHeightDP;
                    float percentageStart = 1 - zone.HighEnd / timelineHeightDP;

                    return (percentageStart, percentageEnd);
                }).ToList();

            // The narrowest zone sets the blend width, with half being a quarter of its span. For
            // a span of 0.2, half is 0.05, so neighbouring colours blend across 0.1 around a
            // shared boundary. First requires at least one zone.
            var firstInOrderShaderInfo = zonesShaderInfo.OrderBy(z => z.percentageEnd - z.percentageStart).First();
            var half = (firstInOrderShaderInfo.percentageEnd - firstInOrderShaderInfo.percentageStart) / 4;

            var positions = new List<float>();
            // Two stops per zone keep each band solid between them; the first band is stretched up
            // to 0 and the last down to 1.
            for (int i = 0; i < zonesShaderInfo.Count; i++)
            {
                if (i == 0)
                {
                    positions.Add(0F);
                    positions.Add(zonesShaderInfo[i].percentageEnd - half);
                }
                else if (i + 1 == zonesShaderInfo.Count)
                {
                    positions.Add(zonesShaderInfo[i].percentageStart + half);
                    positions.Add(1);
                }
                else
                {
                    positions.Add(zonesShaderInfo[i].percentageStart + half);
                    positions.Add(zonesShaderInfo[i].percentageEnd - half);
                }
            }

            // Two colours per zone, from Zone5 down to Zone1, matching the descending order. Take
            // trims the list to the stop count, because LinearGradient needs colour and position
            // arrays of equal length.
            var colors = new[]
            {
                AppRes.ColorGuide.Zone5.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone5.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone4.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone4.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone3.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone3.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone2.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone2.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone1.ToAndroidColor().ToArgb(),
                AppRes.ColorGuide.Zone1.ToAndroidColor().ToArgb(),
            };
            return new LinearGradient(0, 0, 0, Height, colors.Take(positions.Count).ToArray(), positions.ToArray(), Shader.TileMode.Mirror);
        }

        Path GetPointPath(Canvas canvas)
        {
            var path = new Path();

            // Needs at least one point; a single point gives a path with no segments.
            path.MoveTo(timelinePoints[0].XPos, timelinePoints[0].YPos);

            for (int i = 1; i < timelinePoints.Count; i++)
                AddCurveToPoint(i, path);

            return path;
        }

        void AddCurveToPoint(int toPointIndex, Path path)
        {
            // toPoint is the earlier point and fromPoint the later one, and the two curves run
            // from the earlier point through their midpoint to the later.
            var toPoint = ToPoint(timelinePoints[toPointIndex - 1]);
            var fromPoint = ToPoint(timelinePoints[toPointIndex]);
            var midPoint = MidPointForPoints(toPoint, fromPoint);
            var fromControlPoint = ControlPointForPoints(midPoint, toPoint);
            var toControlPoint = ControlPointForPoints(midPoint, fromPoint);

            path.QuadTo(fromControlPoint.X, fromControlPoint.Y, midPoint.X, midPoint.Y);
            path.QuadTo(toControlPoint.X, toControlPoint.Y, fromPoint.X, fromPoint.Y);
        }

        Point ToPoint(CardioTimelinePoint point) => new Point(point.XPos, point.YPos);

        Point MidPointForPoints(Point p1, Point p2)
        {
            return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }

        Point ControlPointForPoints(Point p1, Point p2)
        {
            // Moves the midpoint's Y by half the vertical gap towards p2, landing on p2.Y. Taking
            // p1 (10,20) and p2 (0,0): the midpoint is (5,10), the distance is 10, and since p1.Y
            // is greater the result is (5,0). Equal Y values leave the midpoint as it is.
            var controlPoint = MidPointForPoints(p1, p2);
            var distance = Math.Abs(p2.Y - controlPoint.Y);

            if (p1.Y < p2.Y)
                controlPoint.Y += distance;
            else if (p1.Y > p2.Y)
                controlPoint.Y -= distance;

            return controlPoint;
        }
    }
}
