/*
 * Swaps the stock progress bar's look for the app's workout exercise drawable. Each of the five
 * constructors, including the one the runtime uses to wrap an existing Java object, calls Init. So
 * the drawable is in place however the view is created.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.customui.ExerciseProgressBar")]
    public class ExerciseProgressBar : ProgressBar
    {
        public ExerciseProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }
        public ExerciseProgressBar(Context context) : base(context) { Init(); }
        public ExerciseProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public ExerciseProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        public ExerciseProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }

        /// <summary>
        /// Loads the drawable through ContextCompat so the lookup works on older API levels as well
        /// as newer ones.
        /// </summary>
        private void Init()
        {
            // Any exception from the lookup is swallowed, and the bar then keeps whatever progress
            // drawable its base style gave it.
            try
            {
                ProgressDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.WorkoutExerciseProgressBar);
            }
            catch (System.Exception) { }
        }
    }
}
