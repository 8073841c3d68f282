/*
 * Draws a ring-shaped progress indicator with the progress number and a suffix in the middle, and
 * an optional caption below them. The constructors read XML attributes through the public property
 * setters. Every setter calls the overridden Invalidate, which schedules a redraw and also
 * rebuilds both paints. Progress becomes a sweep angle in degrees. OnMeasure fixes the ring
 * rectangle, and OnDraw combines that rectangle with a scale factor and separate alpha values for
 * the ring and the text. AnimateCurrentProgress makes everything visible again and runs an
 * ObjectAnimator on the exported setCircleAngle. Property values are kept across instance-state
 * saves in a Bundle.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Animation;
using Android.Views.Animations;
using Android.Graphics;
using Android.Text;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Java.Interop;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// Register gives the Java-side class this name, so layout XML can refer to the control by it.
    /// </summary>
    [Register("common.CircularProgress")]
    public class CircularProgress : View
    {
        private Color _finishedStrokeColor;
        private Paint _paint;
        protected Paint TextPaint;
        private static readonly Color DefaultFinishedColor = Color.White;
        private static readonly Color DefaultUnfinishedColor = Color.Rgb(72, 106, 176);
        private static readonly Color DefaultTextColor = Color.Rgb(66, 145, 241);
        /// <summary>
        /// These defaults are static but are recomputed by every instance's Init, so all instances
        /// share the values from the latest Init call.
        /// </summary>
        private static float _defaultSuffixTextSize;
        private static float _defaultSuffixPadding;
        private static float _defaultBottomTextSize;
        private static float _defaultStrokeWidth;
        private static string _defaultSuffixText;
        private float _defaultTextSize;
        private float _strokeWidth;
        private float _suffixTextSize;
        private string _bottomText;
        private int _progress;
        private int _max;
        private float _bottomTextSize;
        private float _textSize;
        private Color _textColor;
        private Color _unfinishedStrokeColor;
        private string _suffixText = "%";
        private float _suffixTextPadding;
        private float _startProgressFromAngle;
        private float _bottomTextPadding;
        private float _textMarginTop;
        /// <summary>
        /// Static minimum size in pixels, set in Init and used for both the minimum width and the
        /// minimum height.
        /// </summary>
        private static int _minSize;
        private float _scaleFactor;
        private int _unfinishedStrokeColorAlpha;
        private int _finishedStrokeColorAlpha;
        private int _textColorAlpha;
        private int _bottomTextColorAlpha;
        /// <summary>
        /// Sweep of the finished arc in degrees. It is written only by SetCircleAngle, either from
        /// the Progress setter or from a running animator.
        /// </summary>
        private float _circleProgressAngle;
        private static readonly DecelerateInterpolator Interpolator = new DecelerateInterpolator();
        public float AnimationProgressDuration { get; set; } = 600f;

        private const int DefaultMax = 100;
        private const float DefaultMaxDuration = 600f;
        private const string InstanceState = "saved_instance";
        private const string InstanceStrokeWidth = "stroke_width";
        private const string InstanceSuffixTextSize = "suffix_text_size";
        private const string InstanceSuffixTextPadding = "suffix_text_padding";
        private const string InstanceBottomTextSize = "bottom_text_size";
        private const string InstanceBottomText = "bottom_text";
        private const string InstanceTextSize = "text_size";
        private const string InstanceTextColor = "text_color";
        private const string InstanceProgress = "progress";
        private const string InstanceMax = "max";
        private const string InstanceFinishedStrokeColor = "finished_stroke_color";
        private const string InstanceUnfinishedStrokeColor = "unfinished_stroke_color";
        private const string InstanceSuffix = "suffix";

        /// <summary>
        /// GetDefaultSize in OnMeasure falls back to this minimum only when the parent imposes no
        /// size limit.
        /// </summary>
        protected override int SuggestedMinimumHeight => _minSize;

        protected override int SuggestedMinimumWidth => _minSize;

        #region Constructors

        public CircularProgress(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs, defStyleAttr);
        }

        /// <summary>
        /// defStyleRes is passed to the base View but not forwarded to Init, so attribute lookup
        /// ignores it.
        /// </summary>
        public CircularProgress(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(attrs, defStyleAttr);
        }

        public CircularProgress(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs, 0);
        }

        /// <summary>
        /// The pixel defaults must be computed before InitByAttributes, because they are the
        /// fallback values for attributes that are absent.
        /// </summary>
        private void Init(IAttributeSet attrs, int defStyleAttr)
        {
            _defaultTextSize = DimensionHelper.SpToPixels(18);
            _minSize = (int)DimensionHelper.DpToPixels(100);
            _defaultTextSize = DimensionHelper.SpToPixels(40);
            _defaultSuffixTextSize = DimensionHelper.SpToPixels(15);
            _defaultSuffixPadding = DimensionHelper.DpToPixels(4);
            _defaultSuffixText = "%";
            _defaultBottomTextSize = DimensionHelper.SpToPixels(10);
            _defaultStrokeWidth = DimensionHelper.DpToPixels(4);

            // The TypedArray is recycled right after being read. InitByAttributes must not keep a
            // reference to it.
            var attributes = Context.Theme.ObtainStyledAttributes(
                attrs, Resource.Styleable.CircularProgress, defStyleAttr, 0);


            InitByAttributes(attributes);
            attributes.Recycle();
            SetDefaultInitAnimationState();
            InitPainters();
        }

        #endregion

        /// <summary>
        /// Each assignment goes through a property setter, so each one also rebuilds the paints.
        /// Max is assigned before Progress so that the wrap-around and the angle computed in the
        /// Progress setter use the configured maximum. The start angle defaults to 270, which in
        /// Android's clockwise-from-three-o'clock convention is the top of the circle.
        /// </summary>
        protected void InitByAttributes(TypedArray attributes)
        {
            FinishedStrokeColor = attributes.GetColor(Resource.Styleable.CircularProgress_circle_finished_color, (int)DefaultFinishedColor);
            UnfinishedStrokeColor = attributes.GetColor(Resource.Styleable.CircularProgress_circle_unfinished_color, (int)DefaultUnfinishedColor);
            TextColor = attributes.GetColor(Resource.Styleable.CircularProgress_circle_text_color, (int)DefaultTextColor);
            TextSize = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_text_size, _defaultTextSize);
            Max = attributes.GetInt(Resource.Styleable.CircularProgress_circle_max, DefaultMax);
            Progress = attributes.GetInt(Resource.Styleable.CircularProgress_circle_progress, 0);
            StrokeWidth = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_stroke_width, _defaultStrokeWidth);
            SuffixTextSize = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_suffix_text_size, _defaultSuffixTextSize);
            // A missing or empty suffix attribute falls back to the default "%".
            SuffixText = string.IsNullOrEmpty(attributes.GetString(Resource.Styleable.CircularProgress_circle_suffix_text)) ? _defaultSuffixText : attributes.GetString(Resource.Styleable.CircularProgress_circle_suffix_text);
            SuffixTextPadding = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_suffix_text_padding, _defaultSuffixPadding);
            BottomTextSize = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_bottom_text_size, _defaultBottomTextSize);
            BottomText = attributes.GetString(Resource.Styleable.CircularProgress_circle_bottom_text);
            StartProgressFromAngle = attributes.GetFloat(Resource.Styleable.CircularProgress_circle_angle, 270);
            BottomTextPadding = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_bottom_text_padding, 0);
            TextMarginTop = attributes.GetDimension(Resource.Styleable.CircularProgress_circle_text_margin_top, 0);
        }

        /// <summary>
        /// Starts fully visible: scale 1 and each alpha taken from its colour. The bottom caption's
        /// alpha comes from TextColor because the caption is drawn in TextColor.
        /// </summary>
        private void SetDefaultInitAnimationState()
        {
            _scaleFactor = 1;
            _textColorAlpha = TextColor.A;
            _bottomTextColorAlpha = TextColor.A;
            _unfinishedStrokeColorAlpha = UnfinishedStrokeColor.A;
            _finishedStrokeColorAlpha = FinishedStrokeColor.A;
        }
        /// <summary>
        /// New Paint objects are created on every call. The stroke colour set here is replaced on
        /// each draw, while stroke width, stroke style and round caps stay as set here.
        /// </summary>
        protected void InitPainters()
        {
            TextPaint = new TextPaint();
            TextPaint.Color = TextColor;
            TextPaint.TextSize = TextSize;
            TextPaint.AntiAlias = true;

            _paint = new Paint();
            _paint.Color = DefaultUnfinishedColor;
            _paint.AntiAlias = true;
            _paint.StrokeWidth = StrokeWidth;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeCap = Paint.Cap.Round;
        }

        /// <summary>
        /// Because every property setter calls this, changing any property also recreates the
        /// paints with the current TextColor, TextSize and StrokeWidth.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();

            InitPainters();
        }

        /// <summary>
        /// Hides the control for a later entrance animation. Scale 0 shrinks the ring to its centre
        /// point and zero alphas make the arcs and text transparent. Nothing is invalidated here,
        /// so the change shows on the next draw.
        /// </summary>
        public void ResetAnimationState()
        {
            _scaleFactor = 0;
            _textColorAlpha = 0;
            _bottomTextColorAlpha = 0;
            _unfinishedStrokeColorAlpha = 0;
            _finishedStrokeColorAlpha = 0;
        }

        /**
         * The width of base circle
         *
         * @return Return the stroke width of base circle.
         */
        public float StrokeWidth
        {
            get { return _strokeWidth; }
            set { _strokeWidth = value; Invalidate(); }
        }

        /**
         * The text size of %
         * @return Return the suffix text size.
         */
        public float SuffixTextSize
        {
            get { return _suffixTextSize; }
            set { _suffixTextSize = value; Invalidate(); }
        }
        /**
         * The bottom text
         *
         * @return Return the text.
         */
        public string BottomText
        {
            [Export("getBottomText")]
            get { return _bottomText; }
            set { _bottomText = value; Invalidate(); }
        }
        /**
         * The progress text
         *
         * @return Return the text.
         */
        public int Progress
        {
            [Export("getProgress")]
            get { return _progress; }
            // Values above Max wrap around before the angle is computed. With Max 100, setting 150
            // stores 50 and gives 50 / 100 × 360 = 180 degrees. Exactly 100 is not above Max, so
            // it stays 100 and gives a full 360-degree ring.
            set { _progress = value; if (_progress > Max) { _progress %= Max; } SetCircleAngle((float)_progress / Max * 360); }
        }

        /// <summary>
        /// Exported so that ObjectAnimator can find it as the "circleAngle" property. Its
        /// Invalidate call redraws every animation frame, and that redraw also shows any alpha or
        /// scale changes made through the setters that do not invalidate.
        /// </summary>
        [Export("setCircleAngle")]
        public void SetCircleAngle(float angle)
        {
            _circleProgressAngle = angle;
            Invalidate();
        }

        /**
         * The max progress.
         *
         * @return the max progress
         */
        public int Max
        {
            get { return _max; }
            set
            {
                // Zero and negative values are ignored, which keeps Max usable as the divisor in
                // the Progress setter and the animator.
                if (value > 0)
                {
                    _max = value;
                    Invalidate();
                }
            }
        }
        /**
         * The text size of bottom text
         * @return Return the bottom text size.
         */
        public float BottomTextSize
        {
            get { return _bottomTextSize; }
            set { _bottomTextSize = value; Invalidate(); }
        }
        /**
         * The text size.
         *
         * @return return the text size
         */
        public float TextSize
        {
            get { return _textSize; }
            set { _textSize = value; Invalidate(); }
        }
        /**
         * The color of the text shown.
         *
         * @return Return the text color.
         */
        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                Invalidate();
            }
        }
        /**
         * @return Get finished (front) the stroke color of time
         */
        public Color FinishedStrokeColor
        {
            get
            {
                return _finishedStrokeColor;
            }
            set
            {
                _finishedStrokeColor = value;

                Invalidate();
            }
        }
        /**
         * @return Get unfinished (back) the stroke color.
         */
        public Color UnfinishedStrokeColor
        {
            get
            {
                return _unfinishedStrokeColor;
            }
            set
            {
                _unfinishedStrokeColor = value;
                Invalidate();
            }
        }

        /**
       * The suffix of the number.
       *
       * @return the suffix
       */
        public string SuffixText
        {
            get { return _suffixText; }
            set { _suffixText = value; Invalidate(); }
        }
        /**
         * suffix text padding.
         *
         * @return the suffix text padding
         */
        public float SuffixTextPadding
        {
            get { return _suffixTextPadding; }
            set { _suffixTextPadding = value; Invalidate(); }
        }
        public float StartProgressFromAngle
        {
            get { return _startProgressFromAngle; }
            set
            {
                _startProgressFromAngle = value;
                Invalidate();
            }
        }
        /**
         * bottom text padding.
         *
         * @return the bottom text padding
         */
        public float BottomTextPadding
        {
            get { return _bottomTextPadding; }
            set { _bottomTextPadding = value; Invalidate(); }
        }

        public float TextMarginTop
        {
            get { return _textMarginTop; }
            set { _textMarginTop = value; Invalidate(); }
        }

        #region Animated setters / getters

        /// <summary>
        /// Restores the fully visible scale and alphas, then animates the arc from 0 to the current
        /// progress angle. The animator's calls to setCircleAngle provide the redraws.
        /// </summary>
        public void AnimateCurrentProgress()
        {
            _scaleFactor = 1;
            _textColorAlpha = TextColor.A;
            _bottomTextColorAlpha = TextColor.A;
            _unfinishedStrokeColorAlpha = UnfinishedStrokeColor.A;
            _finishedStrokeColorAlpha = FinishedStrokeColor.A;

            GetCurrentProgressAnimator().Start();
        }

        public Animator GetCurrentProgressAnimator()
        {
            // The end angle is computed once here, so a Progress change made while the animation
            // runs is overwritten by later frames.
            var progressAnimator = ObjectAnimator.OfFloat(this, "circleAngle", 0, (((float)_progress / Max) * 360));
            // The duration grows with the square root of the fraction completed. Progress 25 of
            // 100 gives 250 + 0.5 × 250 = 375 ms, a full ring gives 500 ms, and 0 gives 250 ms.
            progressAnimator.SetDuration(250 + (int)(Math.Sqrt((float)_progress/Max)*250));
            progressAnimator.SetInterpolator(Interpolator);

            return progressAnimator;
        }

        /// <summary>
        /// Setting this property redraws, while the exported SetScaleFactor used by animators only
        /// stores the value.
        /// </summary>
        public float ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                SetScaleFactor(value);
                Invalidate();
            }
        }

        [Export("setScaleFactor")]
        public void SetScaleFactor(float value)
        {
            _scaleFactor = value;
        }

        /// <summary>
        /// These exported alpha setters let animators target the properties by name. They store
        /// values in 0–255 that OnDraw applies, and they do not request a redraw themselves.
        /// </summary>
        [Export("setUnfinishedStrokeColorAlpha")]
        public void SetUnfinishedStrokeColorAlpha(int value)
        {
            _unfinishedStrokeColorAlpha = value;
        }

        [Export("setFinishedStrokeColorAlpha")]
        public void SetfinishedStrokeColorAlpha(int value)
        {
            _finishedStrokeColorAlpha = value;
        }

        [Export("setTextColorAlpha")]
        public void SetTextColorAlpha(int value)
        {
            _textColorAlpha = value;
        }

        [Export("setBottomTextColorAlpha")]
        public void SetBottomTextColorAlpha(int value)
        {
            _bottomTextColorAlpha = value;
        }

        #endregion

        /// <summary>
        /// The ring rectangle is inset by half the stroke width so the stroke stays inside the
        /// view. For a 200 × 200 view with a 4 px stroke, the rectangle runs from 2 to 198.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var width = GetDefaultSize(SuggestedMinimumWidth, widthMeasureSpec);
            var height = GetDefaultSize(SuggestedMinimumHeight, heightMeasureSpec);

            base.SetMeasuredDimension(width, height);

            _rectF.Set(
            StrokeWidth / 2f,
            StrokeWidth / 2f,
            width - StrokeWidth / 2f,
            height - StrokeWidth / 2f
        );
        }

        /// <summary>
        /// Written only in OnMeasure. Drawing works on a scaled copy, so scaling never accumulates.
        /// </summary>
        private readonly RectF _rectF = new RectF();
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            float startAngle = StartProgressFromAngle;
            float sweepAngle = _circleProgressAngle;

            RectF scaledRectF = GetScaledRectF(_scaleFactor);

            // Alpha comes from the animation field and RGB from the stored colour, so fading never
            // changes the colour properties themselves.
            _paint.Color = Color.Argb(_unfinishedStrokeColorAlpha, UnfinishedStrokeColor.R, UnfinishedStrokeColor.G, UnfinishedStrokeColor.B);

            // The full unfinished ring is drawn first, so the finished arc drawn next covers it.
            canvas.DrawArc(scaledRectF, startAngle, 360, false, _paint);
            _paint.Color = Color.Argb(_finishedStrokeColorAlpha, FinishedStrokeColor.R, FinishedStrokeColor.G, FinishedStrokeColor.B);

            canvas.DrawArc(scaledRectF, startAngle, sweepAngle, false, _paint);

            string text = Progress.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                TextPaint.Color = Color.Argb(_textColorAlpha, TextColor.R, TextColor.G, TextColor.B);
                TextPaint.TextSize = TextSize;
                TextPaint.SetTypeface(TypefaceHelper.GetTypeface(FontType.Secondary));

                // The number's width is measured at TextSize before the paint switches to the
                // suffix size. The suffix starts at the number's right edge plus padding: with
                // Width 200 and a 60 px number, the number spans 70–130 and the suffix starts at
                // 130 + SuffixTextPadding.
                float textWidth = TextPaint.MeasureText(text);
                float textHeightPos = GetTextBaseLineSize(TextPaint);
                canvas.DrawText(text, (Width - TextPaint.MeasureText(text)) / 2f, textHeightPos, TextPaint);

                TextPaint.TextSize = SuffixTextSize;
                TextPaint.SetTypeface(TypefaceHelper.GetTypeface(FontType.Secondary));
                canvas.DrawText(SuffixText, (Width + textWidth) / 2f + SuffixTextPadding, textHeightPos, TextPaint);
            }

            if (!string.IsNullOrEmpty(BottomText))
            {
                TextPaint.TextSize = BottomTextSize;
                TextPaint.Color = Color.Argb(_bottomTextColorAlpha, TextColor.R, TextColor.G, TextColor.B);
                TextPaint.SetTypeface(TypefaceHelper.GetTypeface(FontType.Primary));

                // Ascent is negative, so this sum is negative. With ascent −10 and descent 3 it is
                // −7, which puts the caption baseline at Height/2 + 7 + BottomTextPadding, below
                // the centre line.
                float textHeight = TextPaint.Descent() + TextPaint.Ascent();
                float bottomTextBaseline = Height / 2f - textHeight + BottomTextPadding;
                canvas.DrawText(BottomText, (Width - TextPaint.MeasureText(BottomText)) / 2f, bottomTextBaseline, TextPaint);
            }
        }

        /// <summary>
        /// Without a caption, the baseline centres the text vertically: with ascent −30 and descent
        /// 8, the sum is −22 and the baseline is Height/2 + 11. With a caption, the baseline sits
        /// at the centre line so the number appears above it. TextMarginTop is added in both cases.
        /// </summary>
        private float GetTextBaseLineSize(Paint tPaint)
        {
            var textHeight = tPaint.Descent() + tPaint.Ascent();

            return (!string.IsNullOrEmpty(BottomText) ? Height / 2f : (Height - textHeight) / 2f) + TextMarginTop;
        }

        /// <summary>
        /// Scales a copy of the ring rectangle about its centre. With width 200 and factor 0.5, the
        /// difference is −100, so each side moves in by 50 and the width becomes 100. Factor 1
        /// leaves the rectangle unchanged and factor 0 collapses it to the centre.
        /// </summary>
        private RectF GetScaledRectF(float factor)
        {
            float left = _rectF.Left;
            float right = _rectF.Right;
            float top = _rectF.Top;
            float bottom = _rectF.Bottom;

            RectF rect = new RectF(left, top, right, bottom);

            // Compute scaled width and height
            float widthDifference = (rect.Right - rect.Left) * (factor - 1);
            float heightDifference = (rect.Bottom - rect.Top) * (factor - 1);

            // Scale the rect by specified factor
            rect.Top -= heightDifference / 2;
            rect.Bottom += heightDifference / 2;
            rect.Left -= widthDifference / 2;
            rect.Right += widthDifference / 2;

            return rect;
        }

        /// <summary>
        /// The base View state is nested under its own key so that OnRestoreInstanceState can pass
        /// it back to the base class.
        /// </summary>
        protected override IParcelable OnSaveInstanceState()
        {
            var bundle = new Bundle();
            bundle.PutParcelable(InstanceState, base.OnSaveInstanceState());
            bundle.PutFloat(InstanceStrokeWidth, StrokeWidth);
            bundle.PutFloat(InstanceSuffixTextSize, SuffixTextSize);
            bundle.PutFloat(InstanceSuffixTextPadding, SuffixTextPadding);
            bundle.PutFloat(InstanceBottomTextSize, BottomTextSize);
            bundle.PutString(InstanceBottomText, BottomText);
            bundle.PutFloat(InstanceTextSize, TextSize);
            bundle.PutInt(InstanceTextColor, (int)TextColor);
            bundle.PutInt(InstanceProgress, Progress);
            bundle.PutInt(InstanceMax, Max);
            bundle.PutInt(InstanceFinishedStrokeColor, (int)FinishedStrokeColor);
            bundle.PutInt(InstanceUnfinishedStrokeColor, (int)UnfinishedStrokeColor);
            bundle.PutString(InstanceSuffix, SuffixText);
            return bundle;
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            if (state is Bundle bundle)
            {
                StrokeWidth = bundle.GetFloat(InstanceStrokeWidth);
                SuffixTextSize = bundle.GetFloat(InstanceSuffixTextSize);
                SuffixTextPadding = bundle.GetFloat(InstanceSuffixTextPadding);
                BottomTextSize = bundle.GetFloat(InstanceBottomTextSize);
                BottomText = bundle.GetString(InstanceBottomText);
                TextSize = bundle.GetFloat(InstanceTextSize);
                TextColor = new Color(bundle.GetInt(InstanceTextColor));
                // Max is restored before Progress so that the Progress setter wraps and computes
                // the angle against the restored maximum.
                Max = bundle.GetInt(InstanceMax);
                Progress = bundle.GetInt(InstanceProgress);
                FinishedStrokeColor = new Color(bundle.GetInt(InstanceFinishedStrokeColor));
                UnfinishedStrokeColor = new Color(bundle.GetInt(InstanceUnfinishedStrokeColor));
                SuffixText = bundle.GetString(InstanceSuffix);
                InitPainters();
                // The nested state comes back as a Java object and is converted with JavaCast
                // before being passed to the base class.
                IParcelable superState = bundle.GetParcelable(InstanceState).JavaCast<IParcelable>();
                base.OnRestoreInstanceState(superState);
                return;
            }
            // State that is not a Bundle is handed to the base View unchanged.
            base.OnRestoreInstanceState(state);
        }
    }
}
