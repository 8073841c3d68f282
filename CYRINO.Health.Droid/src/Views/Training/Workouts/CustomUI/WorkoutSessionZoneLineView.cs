/*
 * A zone line view that keeps all drawing from BaseWorkoutSessionZoneLineView except the
 * per-second timer, which it leaves out.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Core.Modules.Workouts.Enums;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.customui.WorkoutSessionZoneLineView")]
    public class WorkoutSessionZoneLineView : BaseWorkoutSessionZoneLineView
    {
        public WorkoutSessionZoneLineView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WorkoutSessionZoneLineView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        /// <summary>
        /// The empty body means no elapsed-seconds text is drawn for this view.
        /// </summary>
        protected override void DrawSecondTimer(Canvas canvas, string timeElapsed, float x, float y, Paint paint)
        {
        }
    }
}
