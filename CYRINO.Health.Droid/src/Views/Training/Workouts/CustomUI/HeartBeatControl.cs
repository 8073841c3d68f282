/*
 * Draws a vector shape, parsed once from a path-command string, that fills the view's height and
 * pulses in time with the heart rate. Setting HeartRate starts the pulse animator when the rate
 * leaves zero and cancels it when the rate returns to zero. The same setter recolours the shape
 * from the zone in Profile that contains the rate. The animator swings a scale factor from 1 to
 * 0.8 and back indefinitely, each half-swing lasting half a beat period, and the length is
 * recomputed at every repeat so rate changes take effect. OnDraw scales and centres a copy of the
 * shared path by that factor.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Color = Android.Graphics.Color;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using Path = Android.Graphics.Path;
using MetabolicProfileModel = CYRINO.Health.Core.Modules.Workouts.Models.MetabolicProfileModel;
using ZoneModel = CYRINO.Health.Core.Modules.Workouts.Models.LTConnect.ZoneModel;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.HeartBeatControl")]
    public class HeartBeatControl : View, ValueAnimator.IAnimatorUpdateListener, Animator.IAnimatorListener
    {
        private ValueAnimator _animator;
        /// <summary>
        /// Current pulse scale applied in OnDraw; reset to 1 when the animator is cancelled.
        /// </summary>
        private float _animationScale = 1f;
        private int _heartRate;
        /// <summary>
        /// Fill colour, gray until UpdateColor finds a zone.
        /// </summary>
        private Color _color = AppRes.ColorGuide.Gray10.ToAndroidColor();

        /// <summary>
        /// Built once for the type and never transformed; OnDraw transforms a copy instead.
        /// </summary>
        private static readonly Path DrawPath = CreatePath();
        /// <summary>
        /// Size of the path's coordinate box in path units, used to fit the path to the canvas.
        /// </summary>
        private const int PathHeight = 31;
        private const int PathWidth = 36;

        public int HeartRate
        {
            get { return _heartRate; }
            set
            {
                // Called before the field changes so it compares the old and new rates.
                // UpdateColor runs afterwards so it reads the new rate.
                SetupAnimation(_heartRate, value);
                _heartRate = value;
                UpdateColor();
            }
        }

        /// <summary>
        /// Read only when HeartRate is set, so assigning a profile does not recolour the shape
        /// until the next rate arrives.
        /// </summary>
        public MetabolicProfileModel Profile { get; set; }

        public HeartBeatControl(Context context)
            : base(context)
        {
            Init(context);
        }

        public HeartBeatControl(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(context);
        }

        public HeartBeatControl(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Init(context);
        }

        private void SetupAnimation(int previous, int current)
        {
            // Starts only on the transition from zero to a positive rate. A change between two
            // positive rates leaves the running animator alone and takes effect through
            // OnAnimationRepeat.
            if (previous == 0 && current > 0 && !_animator.IsRunning)
            {
                _animator.Start();
            }

            // Cancelling triggers OnAnimationCancel, which resets the scale to 1.
            if (current == 0 && previous > 0 && _animator.IsRunning)
            {
                _animator.Cancel();
            }
        }

        private void UpdateColor()
        {
            // With no profile, the colour stays as it was.
            if (Profile != null)
            {
                // Zone bounds are inclusive, and the first matching zone wins.
                // A zone whose Top is 0 is open-ended upwards.
                var zone = Profile.Zones.FirstOrDefault(z => z.Bottom <= _heartRate && (z.Top == 0 || z.Top >= _heartRate));
                if (zone != null)
                {
                    _color = ((int)zone.Type).GetZoneColor().ToAndroidColor();
                }
                else
                {
                    // No zone contains the rate. If the rate lies above any bounded zone's top it
                    // counts as Fitness; otherwise, for example below every zone, the shape stays
                    // gray. With zones 100-130 and 131-160, a rate of 175 gives the Fitness colour
                    // and 90 gives gray.
                    if (Profile.Zones.Any(z => z.Top != 0 && z.Top < _heartRate))
                    {
                        _color = ((int)ZoneType.Fitness).GetZoneColor().ToAndroidColor();
                    }
                    else
                    {
                        _color = AppRes.ColorGuide.Gray10.ToAndroidColor();
                    }
                }
            }
        }
         
        private void Init(Context context)
        {
            // Scale runs from 1 down to 0.8. RepeatCount -1 repeats indefinitely, and Reverse mode
            // makes every other run go back up, so the shape alternately shrinks and grows.
            _animator = ValueAnimator.OfFloat(1f, .8f);
            _animator.AddUpdateListener(this);
            _animator.RepeatCount = -1;
            _animator.RepeatMode = ValueAnimatorRepeatMode.Reverse;
            // Anticipate interpolation moves slightly backwards before advancing, so each swing
            // first pushes the scale past its starting value.
            _animator.SetInterpolator(new AnticipateInterpolator());
            // Registered for lifecycle events so repeats can refresh the duration and cancels can
            // reset the scale.
            _animator.AddListener(this);
        }

        protected override void OnAttachedToWindow()
        {
            if (_heartRate != 0)
            {
                // Half a beat in whole milliseconds: for 70 bpm, 60000 / 70 = 857, then / 2 = 428
                // ms.
                _animator.SetDuration(60 * 1000/_heartRate/2);
                _animator.Start();
            }
        }

        protected override void OnDetachedFromWindow()
        {
            // Stops the endless animator when the view leaves the window; OnAttachedToWindow
            // restarts it if the rate is non-zero.
            _animator.Cancel();
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Working copy, so the transform below never alters the shared DrawPath.
            using (var path = new Path(DrawPath))
            using (var paint = new Paint { Color = new Color(_color.ToArgb()), AntiAlias = true })
            {
                // The path height is fitted to the canvas height, then shrunk by the pulse scale,
                // and the offsets centre the result. On a 62 x 62 canvas at pulse scale 0.8, the
                // factor is 1.6 and the offsets are 2.2 and 6.2.
                var scale = canvas.Height / (float)PathHeight * _animationScale;
                var offsetX = (canvas.Width - PathWidth * scale) / 2f;
                var offsetY = (canvas.Height - PathHeight * scale) / 2f;

                using (var matrix = new Matrix())
                {
                    matrix.SetScale(scale, scale, 0, 0);
                    matrix.PostTranslate(offsetX, offsetY);
                    path.Transform(matrix);
                    // Outlining with a 1 px stroke before filling in the same colour widens the
                    // shape by half a pixel on every side.
                    paint.SetStyle(Paint.Style.Stroke);
                    paint.StrokeWidth = 1f;
                    canvas.DrawPath(path, paint);
                    paint.SetStyle(Paint.Style.Fill);
                    canvas.DrawPath(path, paint);
                }
            }
        }

        private static Path CreatePath()
        {
            var path = new Path();
            const string instructions = "M 16.024915,3.437951 C 12.720774,0.06602942 7.3638088,0.06602942 4.0611165,3.437951 C 0.75774821,6.8098819 0.75774821,12.278304 4.0611165,15.650235 L 18.000099,29.878958 L 31.938308,15.650235 C 35.242449,12.278304 35.242449,6.8091191 31.938308,3.4371881 C  28.636388,0.06602942 23.278651,0.06602942 19.977504,3.4371881 L 18.000099,5.4536353 Z";

            // Commas and spaces both separate tokens. Empty entries are dropped so repeated spaces
            // do not create blank tokens.
            var tokens = instructions.Split(new [] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Each command token consumes a fixed number of following numbers: two for M and L,
            // six for C and none for Z. Any other token is skipped with no arguments, and only
            // these absolute upper-case forms are recognised.
            for (int i=0; i<tokens.Length; )
            {
                var command = tokens[i++];
                // Invariant culture keeps '.' as the decimal separator regardless of device
                // locale.
                if (command.Equals("M"))
                {
                    // move
                    var x1 = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var y1 = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    path.MoveTo(x1, y1);
                }
                else if (command.Equals("L"))
                {
                    // draw line
                    var x1 = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var y1 = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    path.LineTo(x1, y1);
                }
                else if (command.Equals("C"))
                {
                    // draw cubic bezier
                    var p1X = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var p1Y = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var p2X = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var p2Y = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var p3X = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    var p3Y = float.Parse(tokens[i++], CultureInfo.InvariantCulture);
                    path.CubicTo(p1X, p1Y, p2X, p2Y, p3X, p3Y);
                }
                else if (command.Equals("Z"))
                {
                    // close path
                    path.Close();
                }
            }

            return path;
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // Stores the interpolated scale and redraws on every animation frame.
            _animationScale = (float)animation.AnimatedValue;
            Invalidate();
        }

        public void OnAnimationCancel(Animator animation)
        {
            _animationScale = 1f;
            Invalidate();
        }

        public void OnAnimationEnd(Animator animation)
        {
        }

        public void OnAnimationRepeat(Animator animation)
        {
            // Recomputes the half-beat length from the latest rate so the next half-swing follows
            // it; a zero rate stops the pulse instead.
            if (_heartRate != 0)
            {
                animation.SetDuration(60 * 1000 / _heartRate / 2);
            }
            else
            {
                _animator.Cancel();
            }
        }

        public void OnAnimationStart(Animator animation)
        {
        }
    }
}
