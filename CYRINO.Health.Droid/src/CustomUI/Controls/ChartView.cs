/*
 * Draws a column chart on an Android canvas: a caption, the sum of all values, three labeled grid
 * lines over a zero line, and one rounded column per value shaded between two colors. Colors,
 * paddings and the caption come from XML attributes or the public properties, whose setters redraw
 * the view. Assigning Columns computes the grid label values that both the labels and the column
 * scale depend on. OnDraw runs the grid pass first because it stores the line positions the column
 * pass reads, and any exception in either pass is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Interop;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// Register exposes the class to Java under this name so layouts and Java code can refer to it.
    /// </summary>
    [Register("common.ChartView")]
    public class ChartView : View
    {
        /// <summary>
        /// Used by the runtime to wrap an existing Java object; it does not call Init, so
        /// attributes and paints are not set up on this path.
        /// </summary>
        protected ChartView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ChartView(Context context) : base(context)
        {
            Init(null, 0);
        }

        public ChartView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        public ChartView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        /// <summary>
        /// defStyleRes goes to the base view but is not used when this view reads its own
        /// attributes.
        /// </summary>
        public ChartView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs,
            defStyleAttr, defStyleRes)
        {
            Init(attrs, defStyleAttr);
        }

        /// <summary>
        /// Attributes are read before the paints are built, because the column paint takes its
        /// first color from StartColor.
        /// </summary>
        private void Init(IAttributeSet attrs, int defStyle)
        {
            ApplyAttributes(attrs, defStyle);
            InitPaints();
        }

        private void InitPaints()
        {
            // Caption and grid label paint; each grid pass switches its text size between 12sp and
            // 10sp.
            _primaryTextPaint = new TextPaint
            {
                Flags = PaintFlags.AntiAlias,
                TextSize = DimensionHelper.SpToPixels(12),
                Color = Color.ParseColor("#707070"),
                TextAlign = Paint.Align.Left
            };
            _primaryTextPaint.SetTypeface(TypefaceHelper.GetTypeface(Core.Resources.FontType.Regular));

            _totalMilesValueTextPaint = new TextPaint
            {
                Flags = PaintFlags.AntiAlias,
                TextSize = DimensionHelper.SpToPixels(21),
                Color = Color.ParseColor("#444444"),
                TextAlign = Paint.Align.Left
            };
            _totalMilesValueTextPaint.SetTypeface(TypefaceHelper.GetTypeface(Core.Resources.FontType.Medium));

            _linePaint = new Paint
            {
                Flags = PaintFlags.AntiAlias,
                Color = Color.ParseColor("#f4f4f4"),
                StrokeWidth = DimensionHelper.SpToPixels(1)
            };

            _columnPaint = new Paint
            {
                Color = StartColor
            };
            _columnPaint.SetStyle(Paint.Style.Fill);
        }

        private void ApplyAttributes(IAttributeSet attrs, int defStyleAttr)
        {
            // Each index below reads one entry of the ChartView styleable in its declared order,
            // falling back to the default given here when the layout does not set it.
            var a = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.ChartView, defStyleAttr, 0);

            _startColor = a.GetColor(
                0, (int) Color.ParseColor("#b6dc8c"));
            _endColor = a.GetColor(
                1, (int) Color.ParseColor("#76bd23"));
            _chartLeftPadding = a.GetDimension(
                4, DimensionHelper.DpToPixels(48));
            _chartRightPadding = a.GetDimension(
                5, DimensionHelper.DpToPixels(24));
            _coordinateGridLeftPadding = a.GetDimension(
                2, DimensionHelper.DpToPixels(15));
            _coordinateGridRightPadding = a.GetDimension(
                3, DimensionHelper.DpToPixels(15));
            _columnPadding = a.GetDimension(
                6, DimensionHelper.DpToPixels(1));
            // GetString gives null when no caption is set; the grid pass then draws an empty
            // string.
            _chartValueLabel = a.GetString(7);

            // Recycle hands the TypedArray back to the system, so nothing may be read from it
            // afterwards.
            a.Recycle();
        }

        private TextPaint _primaryTextPaint;
        private TextPaint _totalMilesValueTextPaint;
        private Paint _linePaint;
        private Paint _columnPaint;
        private List<double> _columns = new List<double>();

        private float _chartLeftPadding;
        private float _chartRightPadding;
        private float _coordinateGridLeftPadding;
        private float _coordinateGridRightPadding;
        private Color _startColor;
        private Color _endColor;
        private float _columnPadding;
        private string _chartValueLabel;

        /// <summary>
        /// Y positions of the top grid line and the zero line, written by the grid pass and read by
        /// the column pass as the full column height.
        /// </summary>
        protected float TopBaseLineYPosition { get; private set; }
        protected float ZeroBaseLineYPosition { get; private set; }
        /// <summary>
        /// Grid label values from top to bottom; the first three are read by index and their
        /// maximum sets the column scale.
        /// </summary>
        protected List<int> YAxisValues { get; private set; }

        public Color StartColor
        {
            get => _startColor;
            set
            {
                _startColor = value;
                Invalidate();
            }
        }

        public Color EndColor
        {
            get => _endColor;
            set
            {
                _endColor = value;
                Invalidate();
            }
        }

        public float ColumnPadding
        {
            get => _columnPadding;
            set
            {
                _columnPadding = value;
                Invalidate();
            }
        }

        public List<double> Columns
        {
            get => _columns;
            set
            {
                _columns = value;
                // The grid values are computed once per assignment, from the largest column with
                // three steps. An empty list keeps the previous values, which OnDraw does not read.
                // Adding to the list in place leaves YAxisValues as it was.
                if (_columns.Count > 0)
                {
                    YAxisValues = ChartViewHelper.GetYBasisValues(_columns.Max(), 3);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Export makes these getters callable from Java under the given names; each returns its
        /// data as a string, with lists joined by semicolons.
        /// </summary>
        [Export("getTotalMilesValue")]
        public string GetTotalMilesValue()
        {
            // Formats with the current culture, while the total drawn on the chart uses the
            // invariant culture.
            return Columns.Sum().ToString();
        }

        [Export("getYAxisValues")]
        public string GetYAxisValues()
        {
            return string.Join(";", YAxisValues);
        }

        [Export("getColumnsCount")]
        public string GetColumnsCount()
        {
            return Columns.Count.ToString();
        }

        [Export("getColumnsValues")]
        public string GetColumnsValues()
        {
            return string.Join(";", Columns);
        }

        public float ChartLeftPadding
        {
            get => _chartLeftPadding;
            set
            {
                _chartLeftPadding = value;
                Invalidate();
            }
        }

        public float ChartRightPadding
        {
            get => _chartRightPadding;
            set
            {
                _chartRightPadding = value;
                Invalidate();
            }
        }

        public float CoordinateGridLeftPadding
        {
            get => _coordinateGridLeftPadding;
            set
            {
                _coordinateGridLeftPadding = value;
                Invalidate();
            }
        }

        public float CoordinateGridRightPadding
        {
            get => _coordinateGridRightPadding;
            set
            {
                _coordinateGridRightPadding = value;
                Invalidate();
            }
        }

        public string ChartValueLabel
        {
            get => _chartValueLabel;
            set
            {
                _chartValueLabel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used in place of the configured paddings when there is exactly one column.
        /// </summary>
        private static readonly float ChartLeftPaddingForOneColumn = DimensionHelper.DpToPixels(70);
        private static readonly float ChartRightPaddingForOneColumn = DimensionHelper.DpToPixels(56);

        protected override void OnDraw(Canvas canvas)
        {
            try
            {
                // An empty list paints the view white and skips both passes, so YAxisValues is not
                // read.
                if (Columns.IsEmpty())
                {
                    canvas.DrawColor(Color.White);
                }
                else
                {
                    // The grid pass must come first: it sets TopBaseLineYPosition and
                    // ZeroBaseLineYPosition, which DrawChart uses to place and scale the columns.
                    DrawChartCoordinateGrid(canvas);
                    DrawChart(canvas);
                }
            }
            catch (DivideByZeroException dbze)
            {
                // Failures are only logged and base.OnDraw still runs, so the view can show a
                // partly drawn chart; for example, filling Columns in place without the setter
                // leaves YAxisValues null and the first label throws.
                Logger.Error(dbze.TraceMessage());
            }
            catch (NullReferenceException nre)
            {
                Logger.Error(nre.TraceMessage());
            }
            catch (ArgumentOutOfRangeException orE)
            {
                Logger.Error(orE.TraceMessage());
            }
            catch (Exception e)
            {
                Logger.Error(e.TraceMessage());
            }

            base.OnDraw(canvas);
        }

        private static object LockObj = new object();

        private void DrawChartCoordinateGrid(Canvas canvas)
        {
            _primaryTextPaint.TextSize = DimensionHelper.SpToPixels(12);
            // Ascent is negative and Descent positive, so the absolute sum is smaller than the
            // full line height; it serves as the label height added to a top offset to place the
            // baseline.
            var chartValueLabelHeight = Math.Abs(_primaryTextPaint.Descent() + _primaryTextPaint.Ascent());
            var chartValueLabelYPosition =
                DimensionHelper.DpToPixels(27.7f) + chartValueLabelHeight;
            canvas.DrawText(ChartValueLabel ?? string.Empty, CoordinateGridLeftPadding, chartValueLabelYPosition, _primaryTextPaint);

            var totalMilesValueLabelHeight =
                Math.Abs(_totalMilesValueTextPaint.Descent() + _totalMilesValueTextPaint.Ascent());
            canvas.DrawText(Columns.Sum().ToString(CultureInfo.InvariantCulture)
                , DimensionHelper.DpToPixels(86),
                DimensionHelper.DpToPixels(24.7f) + totalMilesValueLabelHeight, _totalMilesValueTextPaint);

            // This changes the shared paint for the grid labels; the caption size is set again at
            // the start of each draw.
            _primaryTextPaint.TextSize = DimensionHelper.SpToPixels(10);
            var coordinateGridYAxisValueLabelHeight =
                Math.Abs(_primaryTextPaint.Descent() + _primaryTextPaint.Ascent());

            var height = chartValueLabelYPosition + DimensionHelper.DpToPixels(18) +
                         coordinateGridYAxisValueLabelHeight;
            canvas.DrawText(YAxisValues[0].ToString(),
                CoordinateGridLeftPadding,
                height, _primaryTextPaint);

            // The line sits at the font's Bottom below the label baseline, so the label is drawn
            // just above its line.
            TopBaseLineYPosition = height + _primaryTextPaint.GetFontMetrics().Bottom;
            canvas.DrawLine(
                CoordinateGridLeftPadding,
                TopBaseLineYPosition,
                Width - CoordinateGridRightPadding,
                TopBaseLineYPosition,
                _linePaint);

            var middleLabelYPosition = TopBaseLineYPosition + DimensionHelper.DpToPixels(23) +
                                       coordinateGridYAxisValueLabelHeight;
            canvas.DrawText(YAxisValues[1].ToString(),
                CoordinateGridLeftPadding,
                middleLabelYPosition, _primaryTextPaint);

            var middleBaseLineYPosition = middleLabelYPosition + _primaryTextPaint.GetFontMetrics().Bottom;
            canvas.DrawLine(
                CoordinateGridLeftPadding,
                middleBaseLineYPosition,
                Width - CoordinateGridRightPadding,
                middleBaseLineYPosition,
                _linePaint);

            var lowerLabelYPosition = middleBaseLineYPosition + DimensionHelper.DpToPixels(23) +
                                      coordinateGridYAxisValueLabelHeight;
            canvas.DrawText(YAxisValues[2].ToString(),
                CoordinateGridLeftPadding,
                lowerLabelYPosition, _primaryTextPaint);

            var lowerBaseLineYPosition = lowerLabelYPosition + _primaryTextPaint.GetFontMetrics().Bottom;
            canvas.DrawLine(
                CoordinateGridLeftPadding,
                lowerBaseLineYPosition,
                Width - CoordinateGridRightPadding,
                lowerBaseLineYPosition,
                _linePaint);

            // The zero line has no label; columns stand on it, and its distance to the top line is
            // the height of a column equal to the largest axis value.
            ZeroBaseLineYPosition = lowerBaseLineYPosition + DimensionHelper.DpToPixels(32);
            canvas.DrawLine(
                CoordinateGridLeftPadding,
                ZeroBaseLineYPosition,
                Width - CoordinateGridRightPadding,
                ZeroBaseLineYPosition,
                _linePaint);
        }

        /// <summary>
        /// Splits the width left after the chart paddings evenly among the columns and draws each
        /// as a rounded path from the zero line up to its scaled height, moving right one column
        /// width each time.
        /// </summary>
        private void DrawChart(Canvas canvas)
        {
            var columnsCount = Columns.Count;

            if (columnsCount == 1)
            {
                // Writing the backing fields skips the setters' Invalidate, which would request
                // another draw from inside OnDraw; the values stay in place for later draws even
                // if more columns are set.
                _chartLeftPadding = ChartLeftPaddingForOneColumn;
                _chartRightPadding = ChartRightPaddingForOneColumn;
            }

            // Example: Width 1000, paddings 100 and 50 and five columns give 170 px per column;
            // ColumnPadding is taken only from each column's right edge, leaving the gap between
            // columns.
            var columnWidth = (Width - (ChartLeftPadding + ChartRightPadding)) / columnsCount;
            var startColumnXPosition = ChartLeftPadding;
            var columnMaxYPosition = ZeroBaseLineYPosition;

            for (var i = 0; i < columnsCount; i++)
            {
                // Example: an axis maximum of 300 and a value of 150 give 0.5, so the column
                // reaches halfway from the zero line to the top line; values above the maximum
                // rise past the top line.
                var percentage = (float) Columns[i] / YAxisValues.Max();
                var columnArea = ZeroBaseLineYPosition - TopBaseLineYPosition;
                var columnLength = percentage * columnArea;
                var columnMinYPosition = columnMaxYPosition - columnLength;

                _columnPaint.Color = GetInterpolatedColor(i, columnsCount);

                canvas.DrawPath(GraphicsHelper.GetRoundedRectangle(startColumnXPosition,
                    columnMinYPosition,
                    startColumnXPosition + columnWidth - ColumnPadding,
                    columnMaxYPosition,
                    DimensionHelper.DpToPixels(9), DimensionHelper.DpToPixels(9), false), _columnPaint);
                startColumnXPosition = startColumnXPosition + columnWidth;
            }
        }

        /// <summary>
        /// Index 0 gets StartColor, or EndColor when it is the only item; later indices move each
        /// channel from StartColor toward EndColor by the integer step of channel difference over
        /// count, times index plus one.
        /// </summary>
        private Color GetInterpolatedColor(int index, int itemsCount)
        {
            if (index == 0)
            {
                if (itemsCount <= 1)
                {
                    return EndColor;
                }

                return StartColor;
            }

            // Example with red going from 200 to 120 over four items: the step is 80 / 4 = 20, so
            // index 1 gets 160, index 2 gets 140 and index 3 gets 120, while index 0 stays at 200.
            var colsIndex = index + 1;

            var r = (byte) (StartColor.R - ((StartColor.R - EndColor.R) / itemsCount) * colsIndex);
            var g = (byte) (StartColor.G - ((StartColor.G - EndColor.G) / itemsCount) * colsIndex);
            var b = (byte) (StartColor.B - ((StartColor.B - EndColor.B) / itemsCount) * colsIndex);

            return new Color(r, g, b);
        }
    }
}
